/*
 * Provides a web part that loads a grid user control and offers itself to connected parts as an
 * ICities provider. CreateChildControls gives the control a reference back to this part, so
 * selecting a grid row can write Cityid. Connected consumers then read that value through the
 * object returned by CitiesStringProvider.
 */
using SharePointProject1.ConnectableWebPart;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;

namespace SharePointProject1.ConnectableWebPart
{
    [ToolboxItemAttribute(false)]
    public class ConnectableWebPart : WebPart, ICities
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/SharePointProject1/ConnectableWebPartProvider/ConnectableWebPartUserControl.ascx";

        protected override void CreateChildControls()
        {
            ConnectableWebPartUserControl control = this.Page.LoadControl(_ascxPath) as ConnectableWebPartUserControl;
            // Gives the control its back reference; without it the control's selection handler
            // skips updating Cityid.
            control.CWP = this;
            this.Controls.Add(control);
        }
        /// <summary>
        /// The framework calls this when a connection is made and passes the returned object to the
        /// consumer, so the consumer reads this part's live Cityid.
        /// </summary>
        [ConnectionProvider("Provider for String From TextBox", "TextBoxStringProvider")]
        public ICities CitiesStringProvider()
        {
            return this;
        }

        private int _Cityid;
        /// <summary>
        /// Lets the web part framework store Cityid with the part's personalization data.
        /// </summary>
        [Personalizable()]
        public int Cityid
        {
            get { return _Cityid; }
            set { _Cityid = value; }
        }
    }
}
