// Stand-in for SharePoint's server object model (Microsoft.SharePoint), which needs a SharePoint farm.
// Only what SharePointProject1 calls. A site's list is kept in the web application's App_Data
// as "<list title>.csv": first line the field names, then one item a line; item IDs are 1, 2, ... in file order.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;

namespace Microsoft.SharePoint
{
    public class SPContext
    {
        public static SPContext Current
        {
            get { return new SPContext { Site = new SPSite(HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority)) }; }
        }

        public SPSite Site { get; private set; }
    }

    public class SPSite : IDisposable
    {
        public SPSite(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public SPWeb OpenWeb()
        {
            return new SPWeb();
        }

        /// <summary>
        /// Releases nothing in this stub, unlike SharePoint, where disposing an SPSite frees its
        /// unmanaged resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPWeb : IDisposable
    {
        public SPListCollection Lists
        {
            get { return new SPListCollection(); }
        }

        /// <summary>
        /// Empty in this stub, unlike SharePoint, where disposing an SPWeb releases its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SPListCollection
    {
        public SPList this[string title]
        {
            get
            {
                string path = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", title + ".csv");
                if (!File.Exists(path))
                {
                    throw new ArgumentException("List does not exist: " + title);
                }
                string[] lines = File.ReadAllLines(path);
                List<string[]> rows = new List<string[]>();
                for (int i = 1; i < lines.Length; i++)
                {
                    rows.Add((i + "," + lines[i]).Split(','));
                }
                return new SPList { Items = new SPListItemCollection(lines[0].Split(','), rows) };
            }
        }
    }

    public class SPList
    {
        public SPListItemCollection Items { get; internal set; }

        public SPListItem GetItemById(int id)
        {
            if (id < 1 || id > Items.Rows.Count)
            {
                throw new ArgumentException("Item does not exist: " + id);
            }
            // As SharePoint's, the item comes from a query for its ID, so the collection it belongs to holds it alone.
            return new SPListItem { ListItems = new SPListItemCollection(Items.Fields, Items.Rows.GetRange(id - 1, 1)) };
        }
    }

    public class SPListItem
    {
        public SPListItemCollection ListItems { get; internal set; }
    }

    public class SPListItemCollection
    {
        internal readonly string[] Fields;
        internal readonly List<string[]> Rows;

        internal SPListItemCollection(string[] fields, List<string[]> rows)
        {
            Fields = fields;
            Rows = rows;
        }

        // As SharePoint's, null for a collection without items.
        public DataTable GetDataTable()
        {
            if (Rows.Count == 0)
            {
                return null;
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            foreach (string field in Fields)
            {
                dt.Columns.Add(field);
            }
            foreach (string[] row in Rows)
            {
                dt.Rows.Add(row);
            }
            return dt;
        }
    }
}
