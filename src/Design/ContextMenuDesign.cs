/*
 * Produces the HTML a visual designer shows for a ContextMenu, working on the instance captured in
 * Initialize. GetDesignTimeHtml temporarily edits the item list and renders the menu so its child
 * table exists. It then highlights one row and renders only that table, and afterwards restores
 * the item list.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.IO;

namespace AlriDor.WebControlsAlone.Design
{
    public class ContextMenuDesign : ControlDesigner
    {
        ContextMenu _contextMenuInstance;

        /// <summary>
        /// Constructor
        /// </summary>
        public ContextMenuDesign()
        {
        }

        public override void Initialize(IComponent component)
        {
            _contextMenuInstance = (ContextMenu)component;
            base.Initialize(component);
        }

        public override string GetDesignTimeHtml()
        {
            int itemCount = _contextMenuInstance.ContextMenuItems.Count;
            // An empty menu gets five placeholder items so the preview has rows to show; itemCount
            // stays 0, so the clean-up below clears them again.
            if(itemCount == 0)
            {
                _contextMenuInstance.ContextMenuItems.Clear();
                for(int i = 0; i < 5; i++)
                {
                    ContextMenuItem item = new ContextMenuItem("Item","");
                    _contextMenuInstance.ContextMenuItems.Add(item);
                }
            }

            //add a selected menu item at the second position
            int selectedIndex = 1;
            ContextMenuItem selItem = new ContextMenuItem("Selected Item","");
            _contextMenuInstance.ContextMenuItems.AddAt(selectedIndex,selItem);

            System.IO.StringWriter sw = new StringWriter();
            HtmlTextWriter tw = new HtmlTextWriter(sw);
            _contextMenuInstance.RenderControl(tw);
            tw.Close();
            sw.Close();

            // The first render builds the child controls. The first child of the first child is
            // taken as the Table, and row selectedIndex gets RolloverColor so the inserted item
            // looks selected.
            Table tab = (Table)_contextMenuInstance.Controls[0].Controls[0];
            tab.Rows[selectedIndex].BackColor = _contextMenuInstance.RolloverColor;
        
            StringWriter sw2 = new StringWriter();
            tw.InnerWriter = sw2;
            tab.RenderControl(tw);

            if(itemCount == 0)
            {
                _contextMenuInstance.ContextMenuItems.Clear();
            }
            else
            {
                // For a non-empty menu only the inserted item is removed, leaving the existing
                // items as they were.
                _contextMenuInstance.ContextMenuItems.RemoveAt(selectedIndex);
            }
            return sw2.ToString();
        }
    }
}
