/*
 * Base of Relate4set: holds the native relation handle, which rl() gives.
 */
namespace CodeBase
{
    public class Relate4 : Error4
    {
        protected int relate;

        public int rl()
        {
            return relate;
        }
    }
}
