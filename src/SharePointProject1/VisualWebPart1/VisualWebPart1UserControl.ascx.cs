/*
 * User control that shows the GridViewConfig list items, cut down to the columns saved on its
 * parent part. OnPreRender rebinds on every request that has a parent part, so column edits
 * applied earlier in the same request show at once. Button1_Click binds the same data earlier in
 * the request.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Data;

namespace SharePointProject1.VisualWebPart1
{
    public class VisualWebPart1UserControl : UserControl
    {
        protected Button Button1;
        protected GridView GridView1;
        protected Label Label1;
        protected Label Label2;

        VisualWebPart1 _vwp1;
        public VisualWebPart1 vwpone
        {
            get { return _vwp1; }
            set { _vwp1 = value; }
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (vwpone != null)
            {
                GridView1.DataSource = InitializeDataTable();
                GridView1.DataBind();
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// It is static so the editor part can read the column set without a control instance. It
        /// reopens the current site by its URL and disposes the SPSite and SPWeb before returning.
        /// </summary>
        public static DataTable GetDataTable()
        {
            DataTable dt = new DataTable();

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
        public DataTable InitializeDataTable()
        {
            DataTable dt = GetDataTable();
            // If no column list has been saved, or there is no table, the full table is returned
            // unchanged.
            if (vwpone.GridViewColumnslst == null || dt == null)
            {
                return dt;
            }
            DataView dv = new DataView(dt);
            // ToTable(false, names) keeps only the named columns, in the saved order, and keeps
            // every row. A saved name that is no longer a column of the table makes it throw.
            return dv.ToTable(false, vwpone.GridViewColumnslst.ToArray());
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            GridView1.DataSource = InitializeDataTable();
            GridView1.DataBind();
        }
    }
}
