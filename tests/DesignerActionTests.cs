/*
 * Drives the Designer's forms from code. F reads private fields or properties by reflection, Click
 * and Pick press buttons and select list rows, and OK counts the error boxes closed during one
 * click. Each test builds a Stage on a MainForm and registers handlers with When for the dialogs a
 * call is about to open. It then opens a dialog and checks the Stage afterwards. The last two
 * tests also save and reload XML and check which actions and links survive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Designer;
using Designer.Actions;
using Designer.Blocks;
using XMLSystem;
using Xunit;
using Timer = System.Windows.Forms.Timer;

// The Designer's actions and triggers, driven through the block and action dialogs (needs a
// display: xvfb-run); the saved file is read back by the Designer and by the game's StageCreator.
public partial class DesignerTests
{
    /// <summary>
    /// The walk climbs base classes with DeclaredOnly, because asking a derived type does not
    /// return the private members of its bases. On any one level a field is tried before a property
    /// of the same name.
    /// </summary>
    static object F(object o, string n)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags b = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var fi = t.GetField(n, b);
            if (fi != null) return fi.GetValue(o);
            var p = t.GetProperty(n, b);
            if (p != null) return p.GetValue(o);
        }
        throw new MissingMemberException(n);
    }
    static void Click(Form f, string n) => ((Button)F(f, n)).PerformClick();
    /// <summary>
    /// The rows are added to the selection, and OK then runs SelectItem once for each selected row.
    /// </summary>
    static void Pick(Form f, params int[] Items) { foreach (int i in Items) ((ListBox)F(f, "SelectListBox")).SetSelected(i, true); Click(f, "OKButton"); }
    static string[] Items(Form f, string n) => ((ListBox)F(f, n)).Items.Cast<object>().Select(o => o.ToString()).ToArray();
    static void Text(Form f, string n, string s) => ((TextBox)F(f, n)).Text = s;
    // OK on the dialog; each refusal (an "エラー" box) is counted and closed.
    static int OK(Form f)
    {
        int n = 0;
        // The message box blocks inside PerformClick, but a WinForms timer still ticks in the
        // box's message loop, so it finds the box by its title every 50 ms and closes it.
        var t = new Timer { Interval = 50 };
        t.Tick += (s, e) => { var b = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.Text == "エラー"); if (b != null) { n++; b.Close(); } };
        t.Start();
        Click(f, "OKButton");
        // The timer is disposed as soon as the click returns, so only boxes from this click are
        // counted.
        t.Dispose();
        return n;
    }
    static DefaultBlock Add(Stage s, int X, BlockType Type)
    {
        // Every block sits at Y 0, so callers space the X values at least 60 apart to keep blocks
        // from overlapping.
        var b = new DefaultBlock(s, X, 0, new Bitmap(60, 340), Type);
        s.AddBlocks(new HashSet<DefaultBlock> { b });
        return b;
    }
    static T Act<T>(Stage s, T a, DefaultBlock Target, params TriggerElement[] Triggers) where T : ActionBase
    {
        // The action is added before its target and triggers, which refer to it, and a null Target
        // adds no target.
        s.AddAction(a);
        if (Target != null) s.AddActionTarget(a, Target);
        foreach (var t in Triggers) s.AddTriggerObject(a, t);
        return a;
    }

    [Fact]
    public void BlockDialogAddsNewAndExistingActionsToItsStatesAndSpecialBlocksBringTheirOwn()
    {
        using var m = new MainForm();
        var s = new Stage(m, 1000);
        // Item, bomb and ball blocks are each expected to arrive with one native action of the
        // matching type, started by the block's B and N states.
        foreach (var (t, k) in new[] { (BlockType.ItemBlock, typeof(CreateItemAction)), (BlockType.BombBlock, typeof(BombAction)), (BlockType.BallBlock2, typeof(CreateBallAction)) })
        {
            // Multiplying the enum value by 60 gives each block type its own non-overlapping X.
            var b = Add(s, 60 * (int)t, t);
            var n = s.SearchActionTarget(b).Single();
            Assert.True(n.GetType() == k && n.IsNativeToTheBlock);
            Assert.Equal(new[] { b.BTriggerElement, b.NTriggerElement }, s.SearchTriggerObject(n));
        }
        var a = Add(s, 0, BlockType.DefaultBlock1);
        string[] B = null, H = null;
        Type Opened = null;
        When(f => f is DefaultBlockForm, f =>
        {
            // Rows 0 and 7 are the new delete and new blank entries.
            When(f2 => f2 is SelectActionForm, f2 => Pick(f2, 0, 7));
            Click(f, "AddActionButtonB");
            // Row 8 is the first existing non-native action, which the assertions expect to be the
            // delete action just made, so the H state reuses that action rather than creating
            // another.
            When(f2 => f2 is SelectActionForm, f2 => Pick(f2, 8));
            Click(f, "AddActionButtonH");
            B = Items(f, "listBox2");
            H = Items(f, "listBox3");
            ((ListBox)F(f, "listBox3")).SelectedIndex = 0;
            When(f2 => f2 is ActionBaseForm, f2 => { Opened = f2.GetType(); Click(f2, "OKButton"); });
            // OnDoubleClick is protected, so it is invoked by reflection to open the dialog of the
            // selected H row while the handler above records which form opens.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F(f, "listBox3"), new object[] { EventArgs.Empty });
            Click(f, "OKButton");
        });
        a.ShowDialog();
        var del = s.SearchTriggerObject(a.BTriggerElement).OfType<DeleteBlockAction>().Single();
        Assert.Single(s.SearchTriggerObject(a.BTriggerElement).OfType<BlankAction>());
        Assert.Equal(new[] { del }, s.SearchTriggerObject(a.HTriggerElement));
        // The B list holds two rows, the delete action and the blank action.
        Assert.Equal(2, B.Length);
        Assert.Equal(new[] { del.ToString() }, H);
        Assert.Equal(typeof(DeleteBlockActionForm), Opened);
    }

    [Fact]
    public void ActionDialogsKeepTheirValuesRefuseNonNumbersAndDeleteTheAction()
    {
        using var m = new MainForm();
        var s = new Stage(m, 1000);
        int Refused = 0;
        void Edit(ActionBase a, Action<Form> Fill)
        {
            // Refusals inside Fill are counted too, plus any from the final OK, which must give
            // none when the last values are valid.
            When(f => f is ActionBaseForm, f => { Fill(f); Refused += OK(f); });
            a.ShowDialog();
        }
        var bomb = Act(s, new BombAction(s, false), null);
        Edit(bomb, f => { Text(f, "textBox2", "x"); Refused += OK(f); Text(f, "textBox2", "45"); });
        var item = Act(s, new CreateItemAction(s, false), null);
        // Index 6 of the item list is expected to be ItemType.Shield.
        Edit(item, f => { ((ComboBox)F(f, "comboBox1")).SelectedIndex = 6; Text(f, "ItemParameterTextBox", "3a"); Refused += OK(f); Text(f, "ItemParameterTextBox", "300"); });
        var ball = Act(s, new CreateBallAction(s, false), null);
        Edit(ball, f => ((ComboBox)F(f, "comboBox1")).SelectedIndex = 3);
        var line = Act(s, new LinearMovementAction(s, false), null);
        Edit(line, f =>
        {
            Text(f, "DirectionXTextBox", "3"); Text(f, "DirectionYTextBox", "-1"); Text(f, "DurationTextBox", "1.5");
            Refused += OK(f);
            Text(f, "DurationTextBox", "120"); ((CheckBox)F(f, "ZigzagCheckBox")).Checked = true;
        });
        var blank = Act(s, new BlankAction(s, false), null);
        Edit(blank, f => { Text(f, "textBox1", "10"); Refused += OK(f); Text(f, "textBox1", "x"); Refused += OK(f); Text(f, "textBox1", "60"); });
        string Shown = null;
        // Reopening the blank action shows whether the stored delay is read back into its box.
        Edit(blank, f => Shown = ((TextBox)F(f, "textBox1")).Text);
        foreach (var a in new ActionBase[] { new DeleteBlockAction(s, false), new RegenerateBlockAction(s, false), new BallWarpAction(s, false) })
            Edit(Act(s, a, null), f => { });
        // The five expected refusals are "x" for the bomb range, "3a" for the item parameter,
        // "1.5" for the duration, and both "10" and "x" for the blank action's delay.
        Assert.Equal(5, Refused);
        Assert.Equal((45, ItemType.Shield, 300, 3), (bomb.nRange, item.Type, item.nParameter, ball.nNumberOfBalls));
        Assert.Equal((3, -1, 120, true), (line.nDirectionX, line.nDirectionY, line.nDuration, line.bZigzag));
        Assert.Equal((60, "60"), (blank.nDelay, Shown));
        Assert.Equal(8, s.GetActions().Count);

        When(f => f is ActionBaseForm, f =>
        {
            // The delete button asks for confirmation, and this inner handler presses OK in the
            // box titled 確認 so that the action is removed.
            When(b => b.Visible && b.Text == "確認", b => b.Controls.OfType<Button>().First(x => x.Text == "OK").PerformClick());
            Click(f, "DefaultActionButton");
        });
        bomb.ShowDialog();
        Assert.False(s.SearchAction(bomb));
    }

    [Fact]
    public void TargetsAndTriggersAreAddedListedNamedAndRemoved()
    {
        using var m = new MainForm();
        var s = new Stage(m, 1000);
        var a = Add(s, 0, BlockType.DefaultBlock1);
        var b = Add(s, 100, BlockType.DefaultBlock3);
        var blank = Act(s, new BlankAction(s, false), null);
        var del = Act(s, new DeleteBlockAction(s, false), null);
        string[] Targets = null, Triggers = null, Left = null;
        string Title = null, Explanation = null;
        When(f => f is ActionBaseForm, f =>
        {
            // Row 1 of the sorted block list is expected to be block b at (100,0).
            When(f2 => f2 is SelectObjectBlockForm, f2 => Pick(f2, 1));
            Click(f, "AddTargetBlockButton");
            // Rows 0 to 2 are a's B, H and N states, rows 3 to 5 are b's, and blank actions
            // follow, so 0, 4 and 6 pick a's B state, b's H state and the blank action.
            When(f2 => f2 is SelecteTriggerBlockForm, f2 => Pick(f2, 0, 4, 6));
            Click(f, "AddTriggerBlockButton");
            (Targets, Triggers, Title) = (Items(f, "listBox1"), Items(f, "listBox2"), f.Text);
            ((ListBox)F(f, "listBox2")).SelectedItem = blank;
            Click(f, "DeleteTriggerBlockButton");
            // The explanation is read after the blank trigger is removed, while a's B state and
            // b's own H state still start the action.
            Explanation = b.ShowExplanation();
            ((ListBox)F(f, "listBox1")).SelectedIndex = 0;
            Click(f, "DeleteTargetBlockButton");
            Left = Items(f, "listBox1").Concat(Items(f, "listBox2")).ToArray();
            Click(f, "OKButton");
        });
        del.ShowDialog();
        Assert.Equal(new[] { "(100,0)の通常ブロック3" }, Targets);
        // Blank rows carry more text after [空], so only that prefix is compared, and the ordinal
        // sort keeps the order independent of culture.
        Assert.Equal(new[] { "(B)(0,0)の通常ブロック1", "(H)(100,0)の通常ブロック3", "[空]" }, Triggers.Select(t => t.StartsWith("[空]") ? "[空]" : t).OrderBy(x => x, StringComparer.Ordinal));
        Assert.Contains("対象:[(100,0)の通常ブロック3]", Title);
        Assert.Contains("(0,0)の通常ブロック1について\n、ボールが当たり破壊された時", Explanation);
        Assert.Contains("このブロックについて\n、ボールが当たったが破壊されなかった時", Explanation);
        Assert.Equal(new[] { "(B)(0,0)の通常ブロック1", "(H)(100,0)の通常ブロック3" }, Left.OrderBy(x => x, StringComparer.Ordinal));
        // The target removed through the dialog is gone from the Stage after OK.
        Assert.Empty(s.SearchActionTarget(del));
    }

    [Fact]
    public void SavedActionsLoadBackTheSameAndTheGameBuildsThem()
    {
        using var m = new MainForm();
        var s = new Stage(m, 1000);
        var a = Add(s, 0, BlockType.DefaultBlock1);
        var b = Add(s, 100, BlockType.DefaultBlock3);
        Add(s, 200, BlockType.ItemBlock);
        // Every action gets something to act on or to start and something that starts it, so all
        // eight actions survive saving, counting the item block's native action.
        var blank = Act(s, new BlankAction(s, false) { nDelay = 60, Type = ActionTriggerType.Off }, null, a.NTriggerElement);
        Act(s, new DeleteBlockAction(s, false), b, a.BTriggerElement);
        Act(s, new LinearMovementAction(s, false) { nDirectionX = 3, nDirectionY = -1, nDuration = 120, bZigzag = true }, a, b.HTriggerElement);
        Act(s, new RegenerateBlockAction(s, false), b, blank);
        Act(s, new CreateBallAction(s, false) { nNumberOfBalls = 2 }, b, a.HTriggerElement);
        Act(s, new BallWarpAction(s, false), a, b.BTriggerElement);
        Act(s, new BombAction(s, false) { nRange = 45 }, b, blank);
        string f1 = Tmp(), f2 = Tmp();
        s.SaveXML(f1);
        var x = XMLStage.Load(f1);
        // A stage rebuilt from the loaded XML must save identical text, which shows that loading
        // loses nothing the save writes.
        new Stage(m, x).SaveXML(f2);
        Assert.Equal(File.ReadAllText(f1), File.ReadAllText(f2));
        Assert.Equal(8, x.Actions.Count);
        foreach (var v in new[] { "Delay=\"60\"", "Type=\"Off\"", "Duration=\"120\" DirectionX=\"3\" DirectionY=\"-1\" Zigzag=\"true\"", "Balls=\"2\"", "Range=\"45\"" })
            Assert.Contains(v, File.ReadAllText(f1));

        Environment.CurrentDirectory = GameRun.Folder;
        var CL = new BlockShooterDX.ContentLoader(new BlockShooterDX.Setting());
        var Game = new BlockShooterDX.Stage.NormalStage(CL, x, new BlockShooterDX.Design.ModernDesign(CL));
        // Each link becomes one string: target links are "action>block", block triggers are
        // "block.state>action", and action triggers are "action>>action". The game's own lists are
        // flattened the same way and compared after sorting.
        var Want = x.ActionTargets.Select(t => t.sActionID + ">" + t.sBlockID)
            .Concat(x.Triggers.OfType<XMLBlockTrigger>().Select(t => t.sTriggerBlockID + "." + t.TriggerType + ">" + t.sTargetActionID))
            .Concat(x.Triggers.OfType<XMLActionTrigger>().Select(t => t.sTriggerActionID + ">>" + t.sTargetActionID));
        var Got = new List<string>();
        foreach (var act in (IEnumerable)F(Game, "AllActions"))
        {
            foreach (var t in (IEnumerable)F(act, "TargetBlocks")) Got.Add(F(act, "sActionID") + ">" + F(t, "sID"));
            if (act is BlockShooterDX.Stage.Action.BlankAction)
                foreach (var t in (IEnumerable)F(act, "TargetActions")) Got.Add(F(act, "sActionID") + ">>" + F(t, "sActionID"));
        }
        // Block action lists are read by their field names for the B, H and N states.
        foreach (var blk in (IEnumerable)F(Game, "AllBlocks"))
            foreach (var (n, st) in new[] { ("BrakeByBallHitActions", "B"), ("BallHitActions", "H"), ("BreakNotByBallHitActions", "N") })
                foreach (var act in (IEnumerable)F(blk, n)) Got.Add(F(blk, "sID") + "." + st + ">" + F(act, "sActionID"));
        Assert.Equal(Want.OrderBy(v => v), Got.OrderBy(v => v));
        // Substring(3) drops the XML prefix so each saved type lines up, in order, with the game's
        // action class.
        Assert.Equal(x.Actions.Select(v => v.GetType().Name.Substring(3)), ((IEnumerable)F(Game, "AllActions")).Cast<object>().Select(v => v.GetType().Name));
    }

    // SaveXML keeps only actions that act on a block and that something starts (or that run by
    // default); a BlankAction must start something other than itself. What a pruned action
    // started is pruned with it, and no saved link names a pruned action.
    [Fact]
    public void SaveXMLPrunesUnusedActionsAndTheLinksTheyHeld()
    {
        using var m = new MainForm();
        var s = new Stage(m, 1000);
        var a = Add(s, 0, BlockType.DefaultBlock1);
        Act(s, new DeleteBlockAction(s, false), null, a.BTriggerElement);
        Act(s, new DeleteBlockAction(s, false), a);
        var byDefault = Act(s, new LinearMovementAction(s, false) { IsDefault = true }, a);
        Act(s, new BlankAction(s, false), null, a.HTriggerElement);
        var loose = Act(s, new BlankAction(s, false), null);
        // loose has no trigger, so both it and the regenerate action that only it starts are
        // pruned.
        Act(s, new RegenerateBlockAction(s, false), a, loose);
        var self = Act(s, new BlankAction(s, false), null, a.NTriggerElement);
        // self starts nothing but itself, which does not count as starting another action.
        s.AddTriggerObject(self, self);
        var kept = Act(s, new BlankAction(s, false), null, a.BTriggerElement);
        var child = Act(s, new BombAction(s, false), a, kept);
        string f = Tmp();
        s.SaveXML(f);
        // Only byDefault, kept and child remain; both delete actions, the blank that starts
        // nothing, loose with its regenerate action, and self are all dropped.
        Assert.Equal(new HashSet<ActionBase> { byDefault, kept, child }, s.GetActions().ToHashSet());
        var x = XMLStage.Load(f);
        var Ids = x.Actions.Select(v => v.sActionID).ToList();
        Assert.Equal(3, Ids.Count);
        Assert.All(x.ActionTargets, t => Assert.Contains(t.sActionID, Ids));
        Assert.All(x.Triggers, t => Assert.Contains(t.sTargetActionID, Ids));
        Assert.All(x.Triggers.OfType<XMLActionTrigger>(), t => Assert.Contains(t.sTriggerActionID, Ids));
        // Left are the targets of byDefault and child, plus the triggers from a's B state to kept
        // and from kept to child.
        Assert.Equal((2, 2), (x.ActionTargets.Count, x.Triggers.Count));
    }
}
