/*
 * Helpers act on a MainForm as a user would, and the tests cover new stages, block placement and
 * editing, the resting-pointer explanation, and saving and opening. A dialog is shown modally, so
 * its answer is registered with When before the click that opens it; a WinForms timer then ticks
 * inside the dialog's own message loop and fills it in. Each raised mouse event is preceded by
 * moving Cursor.Position to the screen point of a stage position. Palette blocks are picked by
 * clicking the selection picture box at the height of a row.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Designer;
using Designer.Actions;
using Designer.Blocks;
using Designer.Forms;
using XMLSystem;
using Xunit;

// The Designer's jobs, driven through MainForm's menus, buttons and dialogs (needs a display:
// xvfb-run). Stage reads the real pointer, so the pointer is put where a user would click.
public partial class DesignerTests
{
    // Runs act on the first visible form that matches, from inside the modal loop showing it.
    static Timer When(Func<Form, bool> match, Action<Form> act)
    {
        // A WinForms timer ticks on the UI thread, so it still fires while ShowDialog runs its
        // loop; 50 ms is the polling interval.
        var t = new Timer { Interval = 50 };
        t.Tick += (s, e) =>
        {
            var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
            // Disposing the timer before act makes the handler run once, even if act opens another
            // modal form; the returned timer lets a caller stop a handler that never matched.
            if (f != null) { t.Dispose(); act(f); }
        };
        t.Start();
        return t;
    }
    /// <summary>
    /// Searches all descendants; indexing [0] throws when the name is missing, which fails the
    /// test.
    /// </summary>
    static T Find<T>(Control c, string name) where T : Control => (T)c.Controls.Find(name, true)[0];
    /// <summary>
    /// The On* methods are protected, so they are found by name and exact EventArgs type and
    /// invoked through reflection.
    /// </summary>
    static void Raise(Control c, string on, EventArgs e) =>
        typeof(Control).GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
    static void Menu(MainForm m, string text) =>
        m.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.Cast<ToolStripItem>()).First(i => i.Text == text).PerformClick();
    /// <summary>
    /// Returns null until a stage has been created.
    /// </summary>
    static Stage StageOf(MainForm m) => Find<Panel>(m, "panel1").Controls.OfType<Stage>().SingleOrDefault();
    static MainForm Open() { var m = new MainForm(); m.Show(); Application.DoEvents(); return m; }
    /// <summary>
    /// Its coordinates are zero, because the position comes from the pointer.
    /// </summary>
    static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

    // Answers the length dialog, pressing Cancel when OK leaves it open.
    static void NewStage(MainForm m, string text)
    {
        When(f => f is GameLengthSettingForm, f =>
        {
            Find<TextBox>(f, "GameLengthTextBox").Text = text;
            Find<Button>(f, "OKButton").PerformClick();
            // A refused length leaves the dialog open after OK; Cancel then closes it so that the
            // menu call can return.
            if (f.Visible) Find<Button>(f, "CancelButton").PerformClick();
        });
        Menu(m, "新規作成");
    }
    static void FileDialog(string path) => When(f => f.GetType().Name == "DialogForm", f =>
    {
        // The path goes into the dialog's editable combo box, and its accept button confirms it.
        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        ((Button)f.AcceptButton).PerformClick();
    });
    /// <summary>
    /// Adding 5 puts the pointer just inside a block whose corner is at (x,y); the point is then
    /// mapped from stage to drawn coordinates and then to the screen.
    /// </summary>
    static void Pointer(Stage s, int x, int y) => Cursor.Position = s.PointToScreen(s.ConvertToDrawLocation(new System.Drawing.Point(x + 5, y + 5)));
    static void Press(Stage s, int x, int y) { Pointer(s, x, y); Raise(s, "OnMouseDown", Left); }
    static void Release(Stage s, int x, int y) { Pointer(s, x, y); Raise(s, "OnMouseUp", Left); Raise(s, "OnClick", EventArgs.Empty); }
    static void Place(MainForm m, Stage s, int x, int y, int row)
    {
        // Clicking the grid spot first chooses where the palette block will go.
        Press(s, x, y); Release(s, x, y);
        var p = Find<PictureBox>(m, "BlockSelectionPictureBox");
        // Rows are 20 pixels high and the image is 60 wide, so x 30 is mid-width and y is mid-row:
        // row 9 gives y 190.
        Cursor.Position = p.PointToScreen(new System.Drawing.Point(30, row * 20 + 10));
        Raise(p, "OnClick", EventArgs.Empty);
    }
    static string Tmp() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

    [Fact]
    public void StartShowsMenusPaletteAndButtons()
    {
        using var m = Open();
        Assert.Equal(new[] { "ファイル", "編集", "プレビュー" }, m.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
        // A height of 340 holds 17 such rows.
        Assert.Equal(new Size(60, 340), Find<PictureBox>(m, "BlockSelectionPictureBox").Image.Size);
        Assert.True(Find<Button>(m, "button1").Visible && Find<Button>(m, "DeleteBlockButton").Visible);
        Assert.Null(StageOf(m));
    }

    [Fact]
    public void NewStageTakesALengthAndKeepsTheStageOnRefusal()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        Assert.Equal(1000, s.nGameLength);
        Assert.Equal(new Size(1860, 1660), s.Image.Size);
        Assert.Equal(Color.LightGreen.ToArgb(), ((Bitmap)s.Image).GetPixel(130, 500).ToArgb());
        // Registered before NewStage, this closes the error box raised when OK refuses 1.5;
        // NewStage's own handler then presses Cancel.
        When(f => f.Text == "エラー", f => f.Close());
        NewStage(m, "1.5");
        Assert.Same(s, StageOf(m));
    }

    [Fact]
    public void BlocksArePlacedSelectedDeletedAndEdited()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        Place(m, s, 30, 30, 1);
        Place(m, s, 230, 70, 9);
        // Palette row 1 gives a DefaultBlock1 and row 9 an ItemBlock.
        Assert.Equal("30,30,DefaultBlock1 230,70,ItemBlock", string.Join(" ", s.Blocks.OrderBy(b => b.nLocationX).Select(b => b.nLocationX + "," + b.nLocationY + "," + b.Type)));
        Press(s, 30, 30); Release(s, 30, 30);
        Find<Button>(m, "DeleteBlockButton").PerformClick();
        var item = s.Blocks.Single();
        Assert.Equal(BlockType.ItemBlock, item.Type);
        // A drag from (200,50) to (300,100) selects the item at (230,70); button1 then opens its
        // ItemBlockForm, so the handler is set up first.
        Press(s, 200, 50); Release(s, 300, 100);
        When(f => f is ItemBlockForm, f =>
        {
            Find<ComboBox>(f, "StrengthDropDownList").SelectedIndex = 5;
            Find<Button>(f, "OKButton").PerformClick();
        });
        Find<Button>(m, "button1").PerformClick();
        // List index 5 gives HP 5.
        Assert.Equal(5, item.nBlockHP);
    }

    // The pointer rests on the item block: after the timer's fifth still tick its explanation
    // shows; moved on to empty grid, it goes and nothing else shows.
    [Fact]
    public void RestingOnABlockShowsItsExplanationAndEmptyGridNothing()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        Place(m, s, 30, 30, 9);
        // Both the Stage's tooltip and the tooltip's window are private, so they are read by
        // reflection to see what is shown.
        var tip = (ToolTip)typeof(Stage).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s);
        var window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tip);
        // Holds the pointer still for one second while pumping messages, so that the Stage's timer
        // can tick.
        void Rest(int x, int y) { Pointer(s, x, y); for (var t = DateTime.Now; DateTime.Now - t < TimeSpan.FromSeconds(1);) Application.DoEvents(); }
        Rest(30, 30);
        Assert.True(window.Visible);
        Assert.Equal("アイテムブロック(強度：2)\n●このブロックについて\n、ボールが当たり破壊された時\n、ボール以外の理由により破壊された時\nに、\n", window.Text);
        Rest(230, 230);
        Assert.False(window.Visible);
        // A blank action also starting the item action keeps the block's wording.
        var blank = new BlankAction(s, false);
        // The BlankAction becomes a second starter of the item's action, and the explanation is
        // compared with the text the window showed.
        s.AddAction(blank);
        s.AddTriggerObject(s.SearchActionTarget(s.Blocks.Single()).Single(), blank);
        Assert.Equal(window.Text, s.Blocks.Single().ShowExplanation());
    }

    [Fact]
    public void SaveAsksOnceSaveAsAndOpenLoadTheSameBlocksAndOpenRefusesNonStage()
    {
        using var m = Open();
        NewStage(m, "800");
        var s = StageOf(m);
        Place(m, s, 30, 30, 3);
        Place(m, s, 230, 70, 10);
        s.Blocks.First().nBlockHP = 7;
        string Blocks(Stage st) => string.Join(" ", st.Blocks.OrderBy(b => b.nLocationX).Select(b => b.nLocationX + "," + b.nLocationY + "," + b.Type + "," + b.nBlockHP));
        string want = Blocks(s), a = Tmp(), b = Tmp(), bad = Tmp();
        FileDialog(a);
        // The first overwrite-save has no file yet, so it asks for one and writes a.
        Menu(m, "上書き保存");
        File.Delete(a);
        // Once a file is known, the second save must not ask: a dialog would be closed here
        // unsaved, and a, deleted just before, would still be missing.
        var noDialog = When(f => f.GetType().Name == "DialogForm", f => f.Close());
        Menu(m, "上書き保存");
        noDialog.Dispose();
        Assert.True(File.Exists(a));
        FileDialog(b);
        Menu(m, "名前をつけて保存");
        // Save As keeps the stage length of 800.
        Assert.Equal(800, XMLStage.Load(b).Length);
        File.WriteAllText(bad, "not a stage");
        FileDialog(bad);
        using (When(f => f.Text == "エラー", f => f.Close())) Menu(m, "開く");
        Assert.Same(s, StageOf(m));
        FileDialog(a);
        Menu(m, "開く");
        // A good open replaces the Stage with a new one that holds the same blocks, HP 7 included.
        Assert.NotSame(s, StageOf(m));
        Assert.Equal(want, Blocks(StageOf(m)));
        // The bomb block's action is saved as a single XMLBombAction.
        Assert.Single(XMLStage.Load(a).Actions.OfType<XMLBombAction>());
    }
}
