/*
 * Tests the language-file editor form FormMain against XML option files in a fresh temporary
 * folder. Each test creates the folder, points PipeStatic.FOLDER_LANGUAGE_DIR at it, and writes an
 * English file with three keys out of order and an Italian file with two. The tests then open the
 * form, reach its private controls and click handlers through reflection, and check both the grid
 * and the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using CalsaRix;
using PipeStudio;
using FormMain = CalsaRix.FormMain;
using Xunit;

public class EditorTests : IDisposable
{
    /// <summary>
    /// The trailing separator is required because every path below is built by plain concatenation,
    /// dir + lang + ".xml".
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "calsarix-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

    public EditorTests()
    {
        Directory.CreateDirectory(dir);
        // This is set before any FormMain is opened, since the tests expect the form to read and
        // write the files in this folder.
        PipeStatic.FOLDER_LANGUAGE_DIR = dir;
        // The English keys are written in the order b, a, c so the first test can see that opening
        // the form leaves them sorted.
        Write("en", ("b", "Bee"), ("a", "Ant"), ("c", "Cat"));
        Write("it", ("a", "Formica"), ("b", "Bee"));
    }

    public void Dispose() => Directory.Delete(dir, true);

    /// <summary>
    /// Each row becomes an option element with name and text attributes under an options root.
    /// Saving replaces any existing file of that language.
    /// </summary>
    void Write(string lang, params (string name, string text)[] rows) =>
        new XDocument(new XElement("options", rows.Select(r => new XElement("option", new XAttribute("name", r.name), new XAttribute("text", r.text))))).Save(dir + lang + ".xml");

    /// <summary>
    /// Keys are returned in document order, so assertions on this array check order as well as
    /// content.
    /// </summary>
    string[] Keys(string lang) => XDocument.Load(dir + lang + ".xml").Root.Elements().Select(e => (string)e.Attribute("name")).ToArray();

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt field fails here with a
    /// NullReferenceException rather than a clear message.
    /// </summary>
    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    /// <summary>
    /// Calls the private handler as a click would, but with a null sender.
    /// </summary>
    static void Click(object o, string handler) => o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });

    FormMain Open(PipeEnum.SW_LANGUAGE language)
    {
        var form = new FormMain();
        form.Show();
        Field<ComboBox>(form, "cbLanguage").SelectedValue = language;
        return form;
    }

    [Fact]
    public void StartSortsTheFilesAndPickingALanguageListsTheSharedKeys()
    {
        using (var form = Open(PipeEnum.SW_LANGUAGE.IT))
        {
            // Only opening the form happened before this, yet en.xml now reads a, b, c.
            Assert.Equal(new[] { "a", "b", "c" }, Keys("en"));
            var grid = Field<DataGridView>(form, "dgEvents");
            // Key c exists only in English, so the grid lists only the shared keys, one row each
            // as key, English text, Italian text.
            Assert.Equal(new[] { "a|Ant|Formica", "b|Bee|Bee" },
                grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
        }
    }

    [Fact]
    public void SavedRowsReachTheFile()
    {
        using (var form = Open(PipeEnum.SW_LANGUAGE.IT))
        {
            // Row 1 is key b, and cell 2 is its Italian text.
            Field<DataGridView>(form, "dgEvents").Rows[1].Cells[2].Value = "Ape";
            form.SaveRows(PipeEnum.SW_LANGUAGE.IT);
            Assert.Equal("Ape", XDocument.Load(dir + "it.xml").Root.Elements().Single(e => (string)e.Attribute("name") == "b").Attribute("text").Value);
        }
    }

    [Fact]
    public void ASaveThatFailsTellsTheUser()
    {
        using (var form = Open(PipeEnum.SW_LANGUAGE.IT))
        using (var closeBoxes = new Timer { Interval = 200 })
        {
            bool told = false;
            // The timer ticks inside the message box's modal loop, which is what lets it close the
            // box and let SaveRows return.
            closeBoxes.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != form).ToList().ForEach(box => { told = true; box.Close(); });
            closeBoxes.Start();
            // Writing text that is not XML makes the save fail.
            File.WriteAllText(dir + "it.xml", "not xml");
            form.SaveRows(PipeEnum.SW_LANGUAGE.IT);
            Assert.True(told);
        }
    }

    [Fact]
    public void CheckRowsCopiesMissingKeysAndListsUntranslated()
    {
        using (var form = Open(PipeEnum.SW_LANGUAGE.IT))
        {
            Click(form, "btn_MissingRows_Click");
            Assert.Equal("1", Field<Label>(form, "lblCount").Text);
            Click(form, "btn_CheckRows_Click");
            Assert.Contains("c", Keys("it"));
            Assert.Equal("2", Field<Label>(form, "lblCount").Text);
        }
        // No de.xml exists yet, so checking rows creates it with every English key.
        using (var form = Open(PipeEnum.SW_LANGUAGE.DE))
        {
            Click(form, "btn_CheckRows_Click");
            Assert.Equal(new[] { "a", "b", "c" }, Keys("de"));
        }
    }

    [Fact]
    public void AddAndDeleteChangeEveryFile()
    {
        using (var add = new FormAddRowXML(PipeEnum.SW_LANGUAGE.IT))
        {
            var boxes = add.Controls.OfType<TextBox>().ToArray();
            // boxes[0] is taken as the key and boxes[1] as the text, in the order the dialog's
            // Controls collection holds them. Key a already exists, so the dialog must not close
            // with OK.
            boxes[0].Text = "a";
            Click(add, "btn_submit_Click");
            Assert.NotEqual(DialogResult.OK, add.DialogResult);
            boxes[0].Text = "d";
            boxes[1].Text = "Dog";
            Click(add, "btn_submit_Click");
            Assert.Equal(DialogResult.OK, add.DialogResult);
        }
        Assert.Contains("d", Keys("it"));
        // English is rewritten with a duplicated key a, so the delete below has to remove every
        // row carrying that name.
        Write("en", ("a", "Ant"), ("a", "Ant again"), ("d", "Dog"));

        using (var delete = new FormDeleteRowXML("a"))
            Click(delete, "btn_submit_Click");
        Assert.Equal(new[] { "d" }, Keys("en"));
        Assert.Equal(new[] { "b", "d" }, Keys("it"));
    }

    [Fact]
    public void DeleteWithAnEmptyGridDoesNothing()
    {
        using (var form = Open(PipeEnum.SW_LANGUAGE.IT))
        {
            // A search that matches no key leaves the grid empty, and the delete must then leave
            // en.xml as it was.
            Field<TextBox>(form, "tb_Search").Text = "nothing like this";
            Click(form, "btn_DelRow_Click");
            Assert.Equal(new[] { "a", "b", "c" }, Keys("en"));
        }
    }
}
