/*
 * Defines a web part whose grid columns are picked in a custom editor part and kept in shared
 * personalization. CreateEditorParts supplies the editor. The editor's OnInit binds a checkbox
 * list to the columns of the GridViewConfig table, and SyncChanges ticks the boxes that match the
 * saved names. ApplyChanges rebuilds the name list from the ticked boxes and calls SaveChanges so
 * the list is stored. The user control reads GridViewColumnslst when it renders the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using Microsoft.SharePoint;

namespace SharePointProject1.VisualWebPart1
{
    [ToolboxItemAttribute(false)]
    public class VisualWebPart1 : WebPart, IWebEditable
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/SharePointProject1/VisualWebPart1/VisualWebPart1UserControl.ascx";

        /// <summary>
        /// Hidden from the default property pane, so the column list is edited only through the
        /// custom editor part; Shared scope keeps one list for all users.
        /// </summary>
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        public List<string> GridViewColumnslst { get; set; }

        object IWebEditable.WebBrowsableObject
        {
            get { return this; }
        }

        public override EditorPartCollection CreateEditorParts()
        {
            VisualWebPart1EditorPart obj = new VisualWebPart1EditorPart();
            // Adding a suffix to the part's ID keeps the editor's ID apart from the part's own.
            obj.ID = this.ID + "edprt";
            obj.Title = "Configure Grid Columns";
            obj.TabIndex = 3;
            obj.GroupingText = "Configure Grid Columns";
            return new EditorPartCollection(new System.Collections.ArrayList() { obj });
        }
        /// <summary>
        /// Create the child user control.
        /// </summary>
        protected override void CreateChildControls()
        {
            VisualWebPart1UserControl control = this.Page.LoadControl(_ascxPath) as VisualWebPart1UserControl;
            control.vwpone = this;
            this.Controls.Add(control);
        }

        /// <summary>
        /// Saves the changes made in the Edit Mode.
        /// </summary>
        public void SaveChanges()
        {
            // Marks the personalization data as changed so that the framework saves the new
            // GridViewColumnslst.
            this.SetPersonalizationDirty();
        }
    }

    public class VisualWebPart1EditorPart : EditorPart
    {
        CheckBoxList chkblst;
        VisualWebPart1 vwp1;
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            chkblst = new CheckBoxList();
            // With no DataTextField set, each DataColumn's ToString, which is its column name,
            // becomes the item text. If the table is null, ?. makes the data source null and the
            // list gets no items.
            chkblst.DataSource = VisualWebPart1UserControl.GetDataTable()?.Columns;
            chkblst.DataBind();
        }
        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            this.Controls.Add(chkblst);
        }
        public override void RenderControl(HtmlTextWriter writer)
        {
            base.RenderControl(writer);
        }
        public override bool ApplyChanges()
        {
            vwp1 = this.WebPartToEdit as VisualWebPart1;
            vwp1.GridViewColumnslst = new List<string>();
            // Replaces the whole list on each apply, so unticked columns drop out, and ticking
            // none stores an empty list rather than null.
            foreach (ListItem o in chkblst.Items)
            {
                if (o.Selected)
                {
                    vwp1.GridViewColumnslst.Add(o.Text);
                }
            }
            vwp1.SaveChanges();

            return true;
        }

        public override void SyncChanges()
        {
            vwp1 = this.WebPartToEdit as VisualWebPart1;

            // The list is null until the first save, and then every box stays unticked.
            if (vwp1.GridViewColumnslst != null)
            {
                foreach (String str in vwp1.GridViewColumnslst)
                {
                    foreach (ListItem o in chkblst.Items)
                    {
                        // Names match only by exact, case-sensitive text, so a saved name with no
                        // matching column ticks nothing.
                        if (o.Text.Equals(str))
                        {
                            o.Selected = true;
                        }
                    }
                }
            }
        }
    }
}
