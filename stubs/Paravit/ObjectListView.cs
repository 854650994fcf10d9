// Stand-in for the Paravit list view control (not served by any package registry here): a
// ListView that holds model objects and shows, in each column, the property that the column's
// AspectName names. The designer-only properties are kept as plain values.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Paravit
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public bool FillsFreeSpace { get; set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public int RowHeight { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }
        // The objects are held as items, so the ListView's own virtual mode stays off.
        public new bool VirtualMode { get; set; }

        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null; }
        }

        public void AddObject(object model)
        {
            ListViewItem item = new ListViewItem { Tag = model };
            for (int i = 1; i < Columns.Count; i++) item.SubItems.Add("");
            Items.Add(item);
            Fill(item);
        }

        public void AddObjects(ICollection models)
        {
            foreach (object model in models) AddObject(model);
        }

        public void RemoveObject(object model)
        {
            ListViewItem item = Find(model);
            if (item != null) Items.Remove(item);
        }

        public void ClearObjects()
        {
            Items.Clear();
        }

        public void RefreshObject(object model)
        {
            ListViewItem item = Find(model);
            if (item != null) Fill(item);
        }

        public int GetItemCount()
        {
            return Items.Count;
        }

        private ListViewItem Find(object model)
        {
            foreach (ListViewItem item in Items)
                if (item.Tag == model) return item;
            return null;
        }

        private void Fill(ListViewItem item)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                string aspect = (Columns[i] as OLVColumn)?.AspectName;
                object value = aspect == null ? null : item.Tag.GetType().GetProperty(aspect)?.GetValue(item.Tag, null);
                item.SubItems[i].Text = value == null ? "" : value.ToString();
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class FastObjectListView : ObjectListView
    {
    }
}
