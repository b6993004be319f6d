namespace SelviBex.Analyzer
{
    /// <summary>
    /// Something that ComparisonExtensions' Like and Slike compare through its text.
    /// </summary>
    public interface IStringComparable
    {
        string StringValue { get; }
    }
}
