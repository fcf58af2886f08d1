namespace Quavitix.Lib
{
    public enum SearchableResult
    {
        Fail,
        Success,
        Success_Circular
    }

    /// <summary>
    /// The outcome of a search, and where the search stands for the next call.
    /// </summary>
    public class SearchableFindResult
    {
        public SearchableResult result = SearchableResult.Fail;
        public int resultIndex = -1;
        public string resultSearch;
        public int resultStart = -1;
        public int resultLastCheckedIndex = -1;
        public int resultLastSelected = -1;
    }

    /// <summary>
    /// A control whose rows a find box can search.
    /// </summary>
    public interface ISearchable
    {
        SearchableFindResult FindValue(string value, bool matchWhole, bool matchCase, bool findFirst);
    }
}
