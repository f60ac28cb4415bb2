/*
 * Holds a single drive letter string in a plain get/set property.
 */
namespace Imports
{
    class cdromdrive
    {
        #region PROPERTIES

        private string _driveletter;
        public string Driveletter
        {
            get { return _driveletter; }
            set { _driveletter = value; }
        }
        #endregion
    }
}
