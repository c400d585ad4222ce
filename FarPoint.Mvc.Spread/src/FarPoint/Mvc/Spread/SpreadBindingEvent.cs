/*
 * Declares a fixed set of event kinds as an internal enum whose members carry no explicit values.
 */
using System.Web;
using System.Web.Mvc;

namespace FarPoint.Mvc.Spread
{
    /// <summary>
    /// None is first, so the type's default value of zero means no event; later members are
    /// numbered in declaration order, so inserting or reordering one shifts every value after it.
    /// </summary>
    internal enum SpreadBindingEvent
    {
        None,
        Init,
        Load,
        ActiveRowChanged,
        ActiveSheetChanged,
        Aggregate,
        AutoFilteredColumn,
        AutoFilteringColumn,
        ButtonCommand,
        CancelCommand,
        CellClick,
        ChildViewCreated,
        ColumnHeaderClick,
        CreateButton,
        DeleteCommand,
        EditCommand,
        ErrorCommand,
        FetchGroupText,
        Grouped,
        Grouping,
        InsertCommand,
        PrintAbort,
        PrintBackground,
        PrintExternalImage,
        PrintExternalImageEnd,
        PrintPDF,
        PrintSheet,
        RowHeaderClick,
        SaveOrLoadSheetState,
        SortColumnCommand,
        TopRowChanged,
        Ungrouped,
        Unload,
        UpdateCommand,
        MenuItemClicked,
        TouchStripItemClicked,
        PreRender
    }
}
