/*
 * Exercises the CodeBase table layer on the REF/IMP_DETL table under Ui.Disc: opening tables and
 * their index, seeking and skipping in a tag's order, parsing expressions, querying and sorting
 * through a relation, and loading reports. Failures are checked in two ways, as negative return
 * codes and as a negative errorCode on the Code4. The tests reset that errorCode to 0 before going
 * on, so that later checks see only new errors. The expected codes and record numbers are those of
 * the records stored in the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CodeBase;
using Xunit;

public class CodeBaseTests
{
    static readonly string Table = Path.Combine(Ui.Disc, "REF", "IMP_DETL");

    /// <summary>
    /// autoOpen is set on the Code4 before the Data4 is built, so it governs this open. The tests
    /// that pass 1 select tags without an Index4. Those that pass 0 either open the index with
    /// Index4 before using a tag or use no tag at all.
    /// </summary>
    static Data4 Open(Code4 code, int autoOpen)
    {
        code.autoOpen = autoOpen;
        return new Data4(code, Table);
    }

    /// <summary>
    /// Walks records in the tag's key order while the field starts with from. seek places the table
    /// at or after from and returns 0 on a match, skip moves to the next key, and the walk stops at
    /// the first nonzero return or the first record past the prefix. Each record is collected as
    /// COMMODITY/record number; e.g. CTYCOMM from "3510" gives three records.
    /// </summary>
    static List<string> Walk(Data4 db, string tag, string from, string field)
    {
        db.select(new Tag4(db, tag));
        List<string> seen = new List<string>();
        for (int rc = db.seek(from); rc == 0 && new Field4(db, field).str().StartsWith(from); rc = db.skip())
            seen.Add(new Field4(db, "COMMODITY").str() + "/" + db.recNo());
        return seen;
    }

    [Fact]
    public void SeeksAndSkipsInATagsOrder()
    {
        Code4 code = new Code4();
        Data4 db = Open(code, 0);
        new Index4(db, Table);
        // Records 8 and 9 hold the same country and commodity, and the test expects them in
        // record-number order.
        Assert.Equal(new[] { "0201200020/5", "0901110015/8", "0901110015/9" }, Walk(db, "CTYCOMM", "3510", "CTY_CODE"));
        Assert.Equal(new[] { "8471300100/15", "8703230190/21", "8703240140/25" }, Walk(db, "UCOUNTRY", "5880", "CTY_CODE"));
        // The numeric field is read at its full stored width of 17 characters, not as a trimmed
        // number.
        Assert.Equal(17, new Field4(db, "GEN_VAL_MO").str().Length);
        Assert.Equal(0, code.errorCode);
        db.close();
    }

    [Fact]
    public void SeekTellsAGreaterKeyFromTheEnd()
    {
        Data4 db = Open(new Code4(), 1);
        db.select(new Tag4(db, "COMMODITY"));
        Assert.Equal(0, db.seek("0901"));
        Assert.Equal(6, db.recNo());
        // A seek that finds no match returns nonzero, with two different codes. For 0902 a greater
        // key exists, and the table is left on it (8471300100). For 9 every key is smaller, so the
        // end is reported instead.
        int after = db.seek("0902");
        Assert.NotEqual(0, after);
        Assert.Equal("8471300100", new Field4(db, "COMMODITY").str());
        int end = db.seek("9");
        Assert.NotEqual(0, end);
        Assert.NotEqual(after, end);
        // From 8703240140, a third skip is expected to run off the end of the COMMODITY order and
        // return nonzero.
        Assert.Equal(0, db.seek("8703240140"));
        db.skip(); db.skip();
        Assert.NotEqual(0, db.skip());
        db.close();
    }

    [Fact]
    public void MissingTablesTagsAndFieldsSetTheErrorCode()
    {
        Code4 code = new Code4();
        // A table that does not exist leaves dat() at 0 and puts a negative errorCode on the
        // Code4.
        Data4 none = new Data4(code, Table + "X");
        Assert.Equal(0, none.dat());
        Assert.True(code.errorCode < 0);
        code.errorCode = 0;
        Data4 db = Open(code, 0);
        // With autoOpen 0 the CTYCOMM tag cannot be found until Index4 opens the table's index.
        Assert.Equal(0, new Tag4(db, "CTYCOMM").tg());
        Assert.True(code.errorCode < 0);
        code.errorCode = 0;
        new Index4(db, Table);
        Assert.NotEqual(0, new Tag4(db, "CTYCOMM").tg());
        // An unknown field name reads as an empty string, and the error shows through the table's
        // getErrorCode.
        Assert.Equal("", new Field4(db, "NO_FIELD").str());
        Assert.True(db.getErrorCode() < 0);
        db.close();
    }

    [Fact]
    public void ExpressionsReadStringsNumbersAndTruth()
    {
        Data4 db = Open(new Code4(), 1);
        db.select(new Tag4(db, "CTYCOMM"));
        db.seek("3510");
        Expr4 key = new Expr4();
        // parse returns 0 on success. + on two character fields concatenates them: "3510" and
        // "0201200020" give the 14-character key of type 'C'.
        Assert.Equal(0, key.parse(db, "CTY_CODE+COMMODITY"));
        Assert.Equal("35100201200020", key.str());
        Assert.Equal(14, key.len());
        Assert.Equal('C', key.type());
        Assert.Equal("CTY_CODE+COMMODITY", key.source());
        Assert.Equal(db.dat(), key.data().dat());
        Assert.Equal(0, key.isNull());
        Expr4 sum = new Expr4(db, "GEN_VAL_MO + GEN_CHA_MO");
        Assert.Equal('N', sum.type());
        // On numeric fields + adds. The explicit double conversion of the Expr4 yields the
        // evaluated sum.
        Assert.Equal(Convert.ToDouble(new Field4(db, "GEN_VAL_MO").str()) + Convert.ToDouble(new Field4(db, "GEN_CHA_MO").str()), (double)sum);
        // = is expected to compare only as many characters as the right operand has. So CTY_CODE
        // "3510" = '35' is true here, while the reversed '35' = CTY_CODE below is false.
        Assert.Equal(1, new Expr4(db, "CTY_CODE = '35' .AND. .NOT. (DIST_ENTRY = '38' .OR. GEN_VAL_MO < 0)").isTrue());
        Assert.Equal(0, new Expr4(db, "CTY_CODE <> '3510' .OR. '35' = CTY_CODE").isTrue());
        Assert.Equal('L', new Expr4(db, "COMMODITY >= '02'").type());
        // After free, isValid reports 0.
        key.free();
        Assert.Equal(0, key.isValid());
        db.close();
    }

    [Fact]
    public void ParseRefusesNoTableATableItHoldsAndBadSource()
    {
        Data4 db = Open(new Code4(), 0);
        Expr4 expr = new Expr4();
        // A Data4 built from 0 is refused with a negative code.
        Assert.Equal(-970, expr.parse(new Data4(0), "COMMODITY"));
        Assert.Equal(0, expr.parse(db, "COMMODITY"));
        // expr still holds the parsed COMMODITY expression, and parsing another source into it
        // returns a negative code instead of 0.
        Assert.Equal(-910, expr.parse(db, "CTY_CODE"));
        Expr4 bad = new Expr4();
        // This source mixes a character field with a numeric one. The failed Expr4 is left
        // invalid.
        Assert.True(bad.parse(db, "CTY_CODE + GEN_VAL_MO") < 0);
        Assert.Equal(0, bad.isValid());
        db.close();
    }

    [Fact]
    public void RelationsQuerySortAndMove()
    {
        Data4 db = Open(new Code4(), 0);
        Relate4set rel = new Relate4set();
        // The query and sort take expression sources and take effect at top. After that, count
        // gives the 4 records with CTY_CODE 5880, in DIST_ENTRY+COMMODITY order.
        Assert.Equal(0, rel.init(db));
        Assert.Equal(0, rel.querySet("CTY_CODE = '5880'"));
        Assert.Equal(0, rel.sortSet("DIST_ENTRY+COMMODITY"));
        Assert.Equal(0, rel.top());
        Assert.Equal(4u, rel.count());
        Field4 comm = new Field4(db, "COMMODITY"), dist = new Field4(db, "DIST_ENTRY");
        List<string> seen = new List<string>();
        // The Field4 objects are made once and read inside the loop. They show whichever record
        // the relation is on after doAll.
        for (; rel.eof() == 0; rel.skip(1))
        {
            Assert.Equal(0, rel.doAll());
            seen.Add(dist.str() + comm.str());
        }
        Assert.Equal(new[] { "278471300100", "278703230190", "278703240140", "308703230190" }, seen);
        Assert.Equal(0, rel.bottom());
        Assert.Equal("30", dist.str());
        // A backward skip fails until skipEnable(1) turns backward movement on.
        Assert.NotEqual(0, rel.skip(-1));
        rel.skipEnable(1);
        Assert.Equal(0, rel.skip(-1));
        Assert.Equal("8703240140", comm.str());
        Assert.Equal(0, rel.lockAdd());
        // The new query takes effect after changed(); the COMMODITY prefix 0901 then matches 6
        // records.
        rel.querySet("COMMODITY = '0901'");
        rel.changed();
        Assert.Equal(6u, rel.count());
        // A bare character field is not a logical expression, so querySet refuses it.
        Assert.NotEqual(0, rel.querySet("COMMODITY"));
        Assert.Equal(0, rel.free());
        Assert.Equal(0, rel.rl());
        db.close();
    }

    [Fact]
    public void ReportsAreRetrievedOnlyFromAFileAndRun()
    {
        Code4 code = new Code4();
        Report4 report = new Report4();
        // No file was written at this path, so retrieve returns a negative code and sets
        // errorCode, which is reset afterwards.
        Assert.True(report.retrieve(ref code, Ui.Temp(".REP"), 1, "") < 0);
        code.errorCode = 0;
        string file = Ui.Temp(".REP");
        File.WriteAllText(file, "");
        // An existing empty file is enough for retrieve to succeed.
        Assert.Equal(0, report.retrieve(ref code, file, 1, ""));
        Assert.Equal(0, report.toScreen(1));
        Assert.Equal(1, report.toScreen(0));
        Assert.Equal(0, report.parent(IntPtr.Zero));
        report.printerSelect();
        Assert.Equal(0, report.doReport());
        // After free(1, 1) the report can no longer run, and doReport returns nonzero.
        report.free(1, 1);
        Assert.NotEqual(0, report.doReport());
    }
}
