/*
 * Checks two web parts on one page over plain HTTP: the column choice for the visual part's grid,
 * and the link from a provider grid to a consumer grid. Each step stores the returned HTML in one
 * field, and grids, checkboxes and postback links are read from it with regular expressions.
 * Postbacks send back the last page's hidden state, so each test starts with Get. One test empties
 * the list's CSV file and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SharePointProject1.Tests
{
    // Drives the web part page that tests/run serves, as a browser does.
    public class WebPartPageTests
    {
        private const string Url = "http://127.0.0.1:8080/Default.aspx";
        private static readonly HttpClient Client = new HttpClient();
        /// <summary>
        /// The last page received; PostBack, Click, Grid and Boxes all read it, so it must be set
        /// before any of them is called.
        /// </summary>
        private string html;

        private void Get()
        {
            html = Client.GetStringAsync(Url).Result;
        }

        private void PostBack(string target, string argument, params string[] fields)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            // Only view state and event validation are copied back, which is what lets the server
            // treat the post as a postback of the page it rendered.
            foreach (Match hidden in Regex.Matches(html, "name=\"(__VIEWSTATE|__EVENTVALIDATION)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                form.Add(new KeyValuePair<string, string>(hidden.Groups[1].Value, hidden.Groups[2].Value));
            }
            form.Add(new KeyValuePair<string, string>("__EVENTTARGET", target));
            form.Add(new KeyValuePair<string, string>("__EVENTARGUMENT", argument));
            // Fields come in name/value pairs: an even index is the name and the next one is its
            // value, so an odd count throws.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            }
            html = Client.PostAsync(Url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        // Follows a link such as javascript:__doPostBack('target','argument').
        private void Click(string argument)
        {
            // In the rendered href the quotes appear HTML-encoded as &#39;, and the target runs up
            // to the next &.
            Match link = Regex.Match(html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;" + Regex.Escape(argument) + "&#39;\\)");
            PostBack(link.Groups[1].Value, argument);
        }

        // The cells of the part's grid, row after row, or null where the part shows no grid.
        private string[] Grid(string part)
        {
            // Singleline lets .*? cross line breaks, and because it is lazy the match stops at the
            // first </table>.
            Match grid = Regex.Match(html, "<table[^>]*id=\"" + part + "_\\w*GridView1\".*?</table>", RegexOptions.Singleline);
            return grid.Success ? Regex.Matches(grid.Value, "<t[hd][^>]*>(.*?)</t[hd]>").Select(cell => cell.Groups[1].Value).ToArray() : null;
        }

        // The checkboxes of the editor part "Configure Grid Columns": name, whether it is checked, and column.
        private IEnumerable<Match> Boxes()
        {
            return Regex.Matches(html, "type=\"checkbox\" name=\"([^\"]+)\"( checked=\"checked\")? value=\"(\\w+)\"");
        }

        // The form fields of the editor part with these columns checked, and its OK button.
        private string[] CheckAndOk(params string[] columns)
        {
            // Only boxes for the chosen columns are sent, as a browser posts only checked boxes;
            // CheckAndOk("Title") gives the box's name, "Title", "OK", "OK", and the last pair is
            // the OK button, which raises the event.
            return Boxes().Where(box => columns.Contains(box.Groups[3].Value))
                .SelectMany(box => new[] { box.Groups[1].Value, box.Groups[3].Value }).Concat(new[] { "OK", "OK" }).ToArray();
        }

        [Fact]
        public void ChosenColumnsLimitTheGridAndStayChosen()
        {
            string[] titleAlone = { "Title", "Paris", "Berlin", "Madrid" };
            Get();
            PostBack("", "", CheckAndOk("ID", "Title", "Country"));
            Assert.Equal(new[] { "ID", "Title", "Country", "1", "Paris", "France" }, Grid("visual").Take(6));
            // Boxes lists every checkbox, so the editor offers exactly these three columns.
            Assert.Equal(new[] { "ID", "Title", "Country" }, Boxes().Select(box => box.Groups[3].Value));

            PostBack("", "", CheckAndOk("Title"));
            Assert.Equal(titleAlone, Grid("visual"));

            // A fresh request has no view state, so the Title-only choice must be kept beyond the
            // postback.
            Get();
            Assert.Equal(titleAlone, Grid("visual"));
            Assert.Equal(new[] { "Title" }, Boxes().Where(box => box.Groups[2].Success).Select(box => box.Groups[3].Value));

            PostBack("", "", "visual$ctl00$Button1", "Button1");
            Assert.Equal(titleAlone, Grid("visual"));

            // SharePoint gives no table for a list without items; the page still shows, with no grid and no boxes.
            string list = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/site/App_Data/GridViewConfig.csv");
            string items = File.ReadAllText(list);
            // Keeps only the field-name line, up to and including its line break, so the list has
            // fields but no items.
            File.WriteAllText(list, items.Substring(0, items.IndexOf('\n') + 1));
            try
            {
                Get();
                Assert.Null(Grid("visual"));
                Assert.Empty(Boxes());
            }
            finally
            {
                // This runs even when an assert fails, so later runs find the items again.
                File.WriteAllText(list, items);
            }
        }

        [Fact]
        public void SelectingAnItemInTheProviderShowsItInTheConsumer()
        {
            Get();
            Assert.Contains("Hello World", html);
            string[] provider = Grid("provider");
            Assert.Equal(new[] { "ID", "Title" }, provider.Take(2));
            // Each provider row has three cells: i >= 3 skips the header row and i % 3 != 2 drops
            // each row's third cell.
            Assert.Equal(new[] { "1", "Paris", "2", "Berlin", "3", "Madrid" }, provider.Where((cell, i) => i >= 3 && i % 3 != 2));
            Assert.Null(Grid("consumer"));

            // Row indexes start at 0, so Select$1 picks the second row, item 2, Berlin.
            Click("Select$1");
            Assert.Equal(new[] { "ID", "Title", "Country", "2", "Berlin", "Germany" }, Grid("consumer"));
        }
    }
}
