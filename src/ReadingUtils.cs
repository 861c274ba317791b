using System.Collections.Generic;

/// <summary>
/// Reads a file's lines in order; each call moves readIndex on by one line.
/// </summary>
public static class ReadingUtils
{
    public static string ReadNextLine(string[] lines, ref int readIndex)
    {
        return lines[readIndex++];
    }

    public static List<string> ReadNextLineAsStringList(string[] lines, ref int readIndex)
    {
        return new List<string>(ReadNextLine(lines, ref readIndex).Split(' '));
    }

    public static int ReadNextLineAsInt(string[] lines, ref int readIndex)
    {
        return int.Parse(ReadNextLine(lines, ref readIndex));
    }
}
