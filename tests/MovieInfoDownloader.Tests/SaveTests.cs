/*
 * Checks App.SaveInformationToDisk in its XML, JSON and TXT forms, then the main window's
 * file-name templates and its two ways of saving, the Save As dialog and the drag panel. Data
 * comes from EditorTests.LoadInfo or EditorTests.OpenWithInfo, which fill App.infoXML with the
 * Matrix entry these assertions expect. Direct saves go to fresh temporary files, and
 * SaveInformationToDisk is expected to return an empty string on success or a message naming the
 * problem. Dialogs and message boxes are answered by handlers registered through
 * FormsHelper.WhenDialogOpens before the click that opens them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace MovieInfoDownloader.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, so each call names a new file
        /// in the temporary directory.
        /// </summary>
        private static string TempPath(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        /// <summary>
        /// The file-name combo takes the template as free text, while the format is chosen by its
        /// item.
        /// </summary>
        private static void SetDefaults(frmMain form, string fileName, string format)
        {
            FormsHelper.Field<ComboBox>(form, "cmbDefaultFileName").Text = fileName;
            FormsHelper.Field<ComboBox>(form, "cmbDefaultSaveFormat").SelectedItem = format;
        }

        [Fact]
        public void SaveAsXMLWritesTheDocument()
        {
            EditorTests.LoadInfo();
            string path = TempPath(".xml");
            // An empty string means success; the reloaded file must then match the document's
            // outer XML exactly.
            Assert.Equal("", App.SaveInformationToDisk(path, "XML"));
            XmlDocument saved = new XmlDocument();
            saved.Load(path);
            Assert.Equal(App.infoXML.DocumentElement.OuterXml, saved.DocumentElement.OuterXml);
        }

        [Fact]
        public void SaveAsJSONWritesOneObjectWithArraysForRepeatedItems()
        {
            EditorTests.LoadInfo();
            string path = TempPath(".json");
            // The lower-case "json" is accepted here, as is "JSON" further below.
            Assert.Equal("", App.SaveInformationToDisk(path, "json"));
            // JavaScriptSerializer.DeserializeObject returns a Dictionary<string, object> for each
            // JSON object and an object[] for each array; the root object holds a single "Media"
            // entry.
            Dictionary<string, object> media = (Dictionary<string, object>)((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path)))["Media"];
            Assert.Equal("The Matrix", media["Title"]);
            Assert.Equal("Movie", ((Dictionary<string, object>)media["MediaType"])["ID"]);
            // The repeated Actor elements become one array of four objects, each holding the
            // actor's Actor and Character values.
            object[] actors = (object[])((Dictionary<string, object>)media["Cast"])["Actor"];
            Assert.Equal(4, actors.Length);
            Assert.Equal("Keanu Reeves", ((Dictionary<string, object>)actors[0])["Actor"]);
            Assert.Equal("Neo", ((Dictionary<string, object>)actors[0])["Character"]);
            Assert.Equal("Don Davis", ((Dictionary<string, object>)media["Music"])["Name"]);

            // The two Genre elements, separated by a Note, still gather into one array in document
            // order, while the single Note stays a plain string.
            App.infoXML.LoadXml("<Media><Genres><Genre>Action</Genre><Note>x</Note><Genre>Sci-Fi</Genre></Genres></Media>");
            Assert.Equal("", App.SaveInformationToDisk(path, "JSON"));
            Dictionary<string, object> genres = (Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path)))["Media"])["Genres"];
            Assert.Equal(new object[] { "Action", "Sci-Fi" }, genres["Genre"]);
            Assert.Equal("x", genres["Note"]);
        }

        [Fact]
        public void SaveAsTXTWritesTheSectionsWithTheirValues()
        {
            EditorTests.LoadInfo();
            string path = TempPath(".txt");
            Assert.Equal("", App.SaveInformationToDisk(path, "TXT"));
            string[] lines = File.ReadAllLines(path);
            Assert.Equal("[Media]", lines[1]);
            Assert.Contains("Title: The Matrix", lines);
            int cast = Array.IndexOf(lines, "[Cast]");
            // One line after [Cast] is skipped before the Actor section, which lists its values as
            // "Name: value".
            Assert.Equal(new[] { "[Actor]", "Actor: Keanu Reeves", "Character: Neo" }, lines.Skip(cast + 2).Take(3));
        }

        [Fact]
        public void SaveToAnInvalidPathReturnsAnError()
        {
            EditorTests.LoadInfo();
            string file = TempPath(".txt");
            // A file now occupies the path where the save would need a directory, so creating that
            // directory must fail.
            File.WriteAllText(file, "");
            Assert.Contains("Unable to create directory", App.SaveInformationToDisk(Path.Combine(file, "info.xml"), "XML"));
        }

        [Fact]
        public void TranslateFileNameTurnsTagsIntoTheInformationsValues()
        {
            using (frmMain form = EditorTests.OpenWithInfo())
            {
                // The double space in this value is expected to collapse to a single space in the
                // translated name.
                XmlElement fullTitle = App.infoXML.CreateElement("FullTitle");
                fullTitle.InnerText = "The  Matrix (1999)";
                App.infoXML.DocumentElement.AppendChild(fullTitle);
                // FormsHelper.Call invokes the window's TranslateFileName method by name.
                Func<string, object> translate = name => FormsHelper.Call(form, "TranslateFileName", name);
                Assert.Equal("tt0133093", translate("<ID>"));
                // Spaces around and inside the angle brackets still resolve to the tag.
                Assert.Equal("The Matrix", translate(" < Title > "));
                Assert.Equal("The Matrix (1999)", translate("<FullTitle>"));
                Assert.Equal("", translate("<Year>"));
                Assert.Equal("MovieInfo", translate("MovieInfo"));
                // A name containing a slash translates to an empty string.
                Assert.Equal("", translate("a/b"));
                App.infoXML.DocumentElement.RemoveChild(App.infoXML.DocumentElement.SelectSingleNode("ID"));
                // Once the ID element is removed, its tag also yields an empty string.
                Assert.Equal("", translate("<ID>"));
            }
        }

        [Fact]
        public void SaveAsOpensTheDialogWithTheDefaultsAndSavesInTheChosenFormat()
        {
            using (frmMain form = EditorTests.OpenWithInfo())
            {
                SetDefaults(form, "<Title>", "TXT");
                string path = TempPath(".txt");
                string shownName = null, shownFilter = null;
                FormsHelper.WhenDialogOpens(dialog =>
                {
                    // Only controls whose exact type is ComboBox are kept. Of these, the filter
                    // box is the one whose text ends in " File", and the other is the file-name
                    // box.
                    ComboBox[] combos = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
                    ComboBox filter = combos.Single(c => c.Text.EndsWith(" File"));
                    ComboBox name = combos.Single(c => c != filter);
                    shownName = name.Text;
                    shownFilter = filter.Text;
                    name.Text = path;
                    FormsHelper.Click(dialog, "Save");
                });
                FormsHelper.Field<Button>(form, "btnSave").PerformClick();
                // The dialog must open with the translated "<Title>" template as the name and the
                // TXT filter selected.
                Assert.Equal("The Matrix", shownName);
                Assert.Equal("TXT File", shownFilter);
                // The first line of TXT output is ";" followed by 120 dashes, which shows that the
                // chosen format was the one written.
                Assert.Equal(";" + new string('-', 120), File.ReadAllLines(path)[0]);
            }
        }

        // Presses the drag-to-save panel, as a left mouse button does. Mono's drag loop ends on Escape: it is posted to
        // the window once the loop runs.
        private static void PressDragPanel(frmMain form)
        {
            // Reflection reaches Mono's internal XplatUI.PostMessage and its Msg enum type.
            Type msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo post = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            // The timer fires once, after 500 ms, on a pool thread. BeginInvoke moves the post
            // onto the window's thread, where it is handled while the drag loop inside the handler
            // pumps messages. The timer is disposed after the handler returns.
            using (new System.Threading.Timer(delegate
            {
                form.BeginInvoke((MethodInvoker)delegate { post.Invoke(null, new object[] { form.Handle, Enum.ToObject(msg, 0x0100), (IntPtr)0x1B, IntPtr.Zero }); });
            }, null, 500, Timeout.Infinite))
            {
                // The handler is called directly for a left-button press at (5, 5), and it stays
                // in the drag loop until the posted key ends it.
                FormsHelper.Call(form, "pnlSaveDrag_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            }
        }

        [Fact]
        public void DragPanelWritesTheFileBesideTheProgram()
        {
            using (frmMain form = EditorTests.OpenWithInfo())
            {
                // With the template <ID> and the format JSON, the file is named tt0133093.JSON in
                // the program's directory. Deleting it first means an old file cannot satisfy the
                // check.
                string path = Path.Combine(Application.StartupPath, "tt0133093.JSON");
                File.Delete(path);
                SetDefaults(form, "<ID>", "JSON");
                PressDragPanel(form);
                Assert.Contains("\"ID\": \"tt0133093\"", File.ReadAllText(path));
            }
        }

        [Fact]
        public void DragPanelShowsWhyItCannotSave()
        {
            using (frmMain form = EditorTests.OpenWithInfo())
            {
                string message = null;
                // With the <Rating> template, the panel must report an invalid file name instead
                // of writing.
                SetDefaults(form, "<Rating>", "XML");
                FormsHelper.WhenDialogOpens(box => { message = FormsHelper.MessageOf(box); FormsHelper.Click(box, "OK"); });
                PressDragPanel(form);
                Assert.Contains("File name is invalid.", message);

                // A directory with the target file's name blocks the write, and the message must
                // name that path. The directory is removed before the assertion, so a failing
                // check does not leave it behind.
                string blocked = Path.Combine(Application.StartupPath, "Blocked.XML");
                Directory.CreateDirectory(blocked);
                SetDefaults(form, "Blocked", "XML");
                message = null;
                FormsHelper.WhenDialogOpens(box => { message = FormsHelper.MessageOf(box); FormsHelper.Click(box, "OK"); });
                PressDragPanel(form);
                Directory.Delete(blocked);
                Assert.Contains(blocked, message);
            }
        }
    }
}
