// Stand-in for the SSP.Engine calculation engine (the result filter interface), which the program loads
// with Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
// The program's filters (src/Filters) implement IFilter; a calculation keeps them in its Filters and
// drops every result one of them rejects. IFilter and FilterCollection are in SELDALIX.SSP, where the
// callers without a using of SELDALIX.SSP.Filters find them; FilterSelectionItem is written
// Filters.FilterSelectionItem.
using System;
using System.Collections.Generic;
using SELDALIX.SSP.Filters;

namespace SELDALIX.SSP
{
    public interface IFilter
    {
        List<FilterSelectionItem> SelectionItems { get; }
        string SelectedText { get; }
        void ExecuteSelection(FilterSelectionItem item);
        bool CheckResult(CalculationResult result);
    }

    [Serializable]
    public class FilterCollection : List<IFilter>
    {
        /// <summary>The filter of the given type (full name), or null.</summary>
        public IFilter this[string typeName]
        {
            get { return Find(delegate(IFilter filter) { return filter.GetType().FullName == typeName; }); }
        }
    }
}

namespace SELDALIX.SSP.Filters
{
    [Serializable]
    public class FilterSelectionItem
    {
        public string Name;
        public string Description;
        public bool Selected;

        public FilterSelectionItem(string name, string description, bool selected)
        {
            Name = name;
            Description = description;
            Selected = selected;
        }

        public override string ToString() { return Description; }
    }
}
