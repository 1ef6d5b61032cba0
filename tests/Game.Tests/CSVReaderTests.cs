/*
 * Checks how CSVReader reads comma-separated text. ReadHeader has to come before Read for columns
 * to be found by name. Blank cells, unknown columns and names with no header read as an empty
 * string or 0.
 */
using Xunit;

// CSVReader is what every game-data loader reads its table with.
public class CSVReaderTests
{
    [Fact]
    public void ReadsRowsByHeaderNameAndIndex()
    {
        var reader = new CSVReader("idx,Name,Count\n1,Sword,3\n2,Shield,\n");
        reader.ReadHeader();
        Assert.True(reader.Read());
        Assert.Equal(1, reader.GetInt("idx"));
        Assert.Equal("Sword", reader.GetString("Name"));
        Assert.Equal(3, reader.GetInt(2));
        Assert.True(reader.Read());
        Assert.Equal("Shield", reader.GetString(1));
        // The trailing comma on "2,Shield," leaves Count blank on this row, and GetInt reads the
        // blank as 0.
        Assert.Equal(0, reader.GetInt("Count"));
        Assert.Equal(string.Empty, reader.GetString("Missing"));
        Assert.False(reader.Read());
    }

    [Fact]
    public void GettersWithoutAHeaderGiveEmptyValues()
    {
        // Read is called without ReadHeader, so the header line is never taken as column names and
        // a lookup by name finds nothing.
        var reader = new CSVReader("idx\n5\n");
        Assert.True(reader.Read());
        Assert.Equal(string.Empty, reader.GetString("idx"));
        Assert.Equal(0, reader.GetInt("idx"));
    }

    [Fact]
    public void DecimalsReadAlikeOnADecimalCommaLocale()
    {
        var before = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes 1.5 as "1,5", so this checks that parsing does not follow the current
        // culture. The finally block restores the culture for the tests that run after.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var reader = new CSVReader("idx,Rate\n1,1.5\n");
            reader.ReadHeader();
            Assert.True(reader.Read());
            Assert.Equal(1.5f, reader.GetFloat("Rate"));
            Assert.Equal(1.5f, reader.GetFloat(1));
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = before; }
    }

    [Fact]
    public void NullDataIsRefused()
    {
        Assert.Throws<System.ArgumentNullException>(() => new CSVReader(null));
    }
}
