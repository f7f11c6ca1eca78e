/*
 * Shows list data for the city chosen in the connected provider part. OnPreRender runs after
 * postback event handlers, so it sees a Cityid that the provider's selection handler set earlier
 * in the same request. The grid is bound only when the consumer part, its provider and a positive
 * id are all present.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;

namespace SharePointProject1.ConnectionConsumer
{
    public class ConnectionConsumerUserControl : UserControl
    {
        protected GridView GridView1;

        private ConnectionConsumer _cnnConsumer;
        public ConnectionConsumer CnnConsumer
        {
            get { return _cnnConsumer; }
            set { _cnnConsumer = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            this.EnsureChildControls();

            if (CnnConsumer != null)
            {
                if (CnnConsumer.MyProvider != null)
                {
                    // Zero or a negative id leaves the grid unbound, and that includes the default
                    // 0 before any row has been chosen.
                    if (CnnConsumer.MyProvider.Cityid > 0)
                    {
                        GridView1.DataSource = Bind();
                        GridView1.DataBind();
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        private DataTable Bind()
        {
            DataTable dt = new DataTable();

            using (SPSite site = new SPSite(SPContext.Current.Site.Url))
            {
                using (SPWeb web = site.OpenWeb())
                {
                    SPList li = web.Lists["GridViewConfig"];

                    // Uses the city id as a list item ID; GetItemById throws if no item has that
                    // ID.
                    SPListItem spli = li.GetItemById(CnnConsumer.MyProvider.Cityid);

                    // The table comes from spli.ListItems and not from the single item's own
                    // fields.
                    dt = spli.ListItems.GetDataTable();
                }
            }
            return dt;
        }
    }
}
