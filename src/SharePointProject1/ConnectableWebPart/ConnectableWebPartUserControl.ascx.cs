/*
 * Fills a grid with every item of the current site's GridViewConfig list and turns a selected row
 * into the parent part's Cityid. The grid is bound only on the first request, so postbacks keep
 * the rows the grid already holds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Data;

namespace SharePointProject1.ConnectableWebPart
{
    public class ConnectableWebPartUserControl : UserControl
    {
        protected GridView GridView1;

        private ConnectableWebPart _cwp;

        public ConnectableWebPart CWP
        {
            get { return _cwp; }
            set { _cwp = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GridView1.DataSource = GetDataTable();
                GridView1.DataBind();
            }

        }

        public static DataTable GetDataTable()
        {
            DataTable dt = new DataTable();

            // Opens a new SPSite from the current site's URL, and the using blocks dispose it and
            // the web before the table is returned.
            using (SPSite site = new SPSite(SPContext.Current.Site.Url))
            {
                using (SPWeb web = site.OpenWeb())
                {
                    SPList li = web.Lists["GridViewConfig"];
                    dt = li.Items.GetDataTable();
                }
            }
            return dt;
        }

        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CWP != null)
            {
                // The first displayed column must hold an integer, because Convert.ToInt32 throws
                // on any other text.
                CWP.Cityid = Convert.ToInt32(GridView1.SelectedRow.Cells[0].Text);
            }
        }
    }

}
