/*
 * Consumer web part that receives an ICities provider through a web part connection and passes it
 * on to its user control. When a connection exists, the framework calls TextBoxStringConsumer,
 * which stores the provider in MyProvider. CreateChildControls gives the loaded control a back
 * reference, so the control can read the provider's Cityid while it renders.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace SharePointProject1.ConnectionConsumer
{
    [ToolboxItemAttribute(false)]
    public class ConnectionConsumer : WebPart
    {
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/SharePointProject1/ConnectionConsumer/ConnectionConsumerUserControl.ascx";

        private ICities _cities;

        public ICities MyProvider
        {
            get { return _cities; }
            set { _cities = value; }
        }
        protected override void CreateChildControls()
        {
            ConnectionConsumerUserControl control = this.Page.LoadControl(_ascxPath) as ConnectionConsumerUserControl;
            control.CnnConsumer = this;
            this.Controls.Add(control);
        }

        /// <summary>
        /// The framework pairs this consumer point with a provider point that offers the ICities
        /// type.
        /// </summary>
        [ConnectionConsumer("String Consumer", "StringConsumer")]
        public void TextBoxStringConsumer(ICities Provider)
        {
            this.MyProvider = Provider;
        }
    }
}
