/*
 * Copy, move and template each end the same way: a left-button move followed by a release on the
 * grid. Copies keep the group's spacing and get new actions of their own, while a moved block
 * keeps its existing action objects. Escape cancels a pending move and the deselect item drops a
 * pending copy, so neither leaves a block behind. Positions are checked through At, and actions
 * and triggers through Stage's search methods.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Designer;
using Designer.Actions;
using Designer.Blocks;
using XMLSystem;
using Xunit;

// Copy, move and templates, driven through MainForm's menus and the Stage's mouse events; the
// blocks that follow the cursor are Stage's TemplateBlockSet.
public partial class DesignerTests
{
    /// <summary>
    /// The move event comes first so that the Stage has seen the new pointer position before any
    /// release drops the blocks.
    /// </summary>
    static void Hover(Stage s, int x, int y) { Pointer(s, x, y); Raise(s, "OnMouseMove", Left); }
    static void PutAt(Stage s, int x, int y) { Hover(s, x, y); Release(s, x, y); }
    /// <summary>
    /// Sorts by y and then x, so the result does not depend on list order: blocks at (90,30) and
    /// (30,30) give "30,30 90,30".
    /// </summary>
    static string At(Stage s) => string.Join(" ", s.Blocks.OrderBy(b => b.nLocationY).ThenBy(b => b.nLocationX).Select(b => b.nLocationX + "," + b.nLocationY));

    [Fact]
    public void CopyPlacesCopiesWithTheirOwnNativeActions()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        Place(m, s, 30, 30, 9);
        Place(m, s, 90, 30, 1);
        // A drag from (20,20) to (150,40) frames both blocks, so both are copied.
        Press(s, 20, 20); Release(s, 150, 40);
        Menu(m, "コピー");
        PutAt(s, 30, 200);
        // The pair keeps its spacing: dropped with its top-left at (30,200), the block from x 90
        // lands at (90,200).
        Assert.Equal("30,30 90,30 30,200 90,200", At(s));
        DefaultBlock item = s.Blocks.First(b => b.nLocationY == 30 && b.Type == BlockType.ItemBlock), copy = s.Blocks.First(b => b.nLocationY == 200 && b.Type == BlockType.ItemBlock);
        // The copy gets its own CreateItemAction rather than sharing the original's, and each of
        // the copy's two trigger elements starts it once.
        var act = s.SearchActionTarget(copy).Single();
        Assert.IsType<CreateItemAction>(act);
        Assert.NotSame(s.SearchActionTarget(item).Single(), act);
        Assert.Equal(new[] { act, act }, s.SearchTriggerObject(copy.BTriggerElement).Concat(s.SearchTriggerObject(copy.NTriggerElement)));
    }

    [Fact]
    public void PlacingOverABlockIsRefusedAndTheSideBySideSpotTaken()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        Place(m, s, 30, 30, 1);
        Menu(m, "コピー");
        // At x 80 the copy would overlap the block at x 30, so the drop is refused; at x 90 it
        // sits beside that block and is accepted.
        PutAt(s, 80, 40);
        Assert.Equal("30,30", At(s));
        PutAt(s, 90, 40);
        Assert.Equal("30,30 90,40", At(s));
    }

    [Fact]
    public void MoveByMenuOrDragCarriesTheActionsAndCancelPutsItBack()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        Place(m, s, 30, 30, 10);
        var bomb = s.Blocks.Single();
        var act = s.SearchActionTarget(bomb).Single();
        Menu(m, "移動");
        Hover(s, 300, 300);
        // ProcessCmdKey is protected, so Escape is sent by reflection; it ends the pending move
        // and leaves the bomb at (30,30).
        typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { new Message(), Keys.Escape });
        Assert.Equal("30,30", At(s));
        // Delete after the cancel removes nothing, as the single remaining block shows.
        Find<Button>(m, "DeleteBlockButton").PerformClick();
        Assert.Single(s.Blocks);
        Press(s, 30, 30); Release(s, 30, 30);
        Menu(m, "移動");
        PutAt(s, 200, 100);
        Press(s, 200, 100); Release(s, 200, 100);
        // A drag of a selected block: press on it, make a short move, then drop it at (400,300).
        Press(s, 200, 100); Hover(s, 210, 100); PutAt(s, 400, 300);
        Assert.Equal("400,300", At(s));
        // Both kinds of move keep the block's own action object and its B trigger instead of
        // making new ones.
        Assert.Same(act, s.SearchActionTarget(bomb).Single());
        Assert.Contains(act, s.SearchTriggerObject(bomb.BTriggerElement));
        Press(s, 400, 300); Release(s, 400, 300);
        Menu(m, "コピー");
        // Deselect/cancel drops the pending copy, so the click at (30,30) places nothing and
        // Delete finds nothing to remove.
        Menu(m, "選択解除/キャンセル");
        PutAt(s, 30, 30);
        Find<Button>(m, "DeleteBlockButton").PerformClick();
        Assert.Equal("400,300", At(s));
    }

    [Fact]
    public void TemplateAddsAStageFilesBlocksAndActionsAndANonStageNothing()
    {
        using var m = Open();
        NewStage(m, "1000");
        var s = StageOf(m);
        string bad = Tmp(), tpl = Tmp(), saved = Tmp();
        File.WriteAllText(bad, "not a stage");
        File.WriteAllText(tpl, @"<Stage Length=""600""><Blocks><Block X=""100"" Y=""-200"" BlockID=""B0"" HP=""5"" Type=""DefaultBlock5"" /><Block X=""160"" Y=""-200"" BlockID=""B1"" HP=""2"" Type=""BombBlock"" /></Blocks>
<Actions><BombAction Unique=""true"" ActionID=""A0"" Range=""40"" /><DeleteBlockAction ActionID=""A1"" /><BlankAction Delay=""30"" ActionID=""A2"" /></Actions>
<ActionTargets><ActionTarget ActionID=""A0"" BlockID=""B1"" /><ActionTarget ActionID=""A1"" BlockID=""B1"" /></ActionTargets>
<Triggers><BlockTrigger TargetActionID=""A0"" TriggerBlockID=""B1"" TriggerType=""B"" /><BlockTrigger TargetActionID=""A2"" TriggerBlockID=""B0"" TriggerType=""H"" /><ActionTrigger TargetActionID=""A1"" TriggerActionID=""A2"" /></Triggers></Stage>");
        FileDialog(bad);
        // The using disposes the error-box handler even if it never fires; after the refused file
        // nothing follows the pointer.
        using (When(f => f.Text == "エラー", f => f.Close())) Menu(m, "テンプレートの追加");
        PutAt(s, 300, 400);
        Assert.Empty(s.Blocks);
        FileDialog(tpl);
        Menu(m, "テンプレートの追加");
        PutAt(s, 300, 400);
        // Blocks keep their offsets from the first one, so template x 100 and 160 at y -200 become
        // (300,400) and (360,400).
        Assert.Equal("300,400 360,400", At(s));
        FileDialog(saved);
        Menu(m, "名前をつけて保存");
        var x = XMLStage.Load(saved);
        Assert.Equal("300,400,5 360,400,2", string.Join(" ", x.Blocks.Select(b => b.X + "," + b.Y + "," + b.nBlockHP)));
        // HP, all three actions, both targets and all three triggers come through to the saved
        // file.
        Assert.Equal(new[] { 3, 2, 3 }, new[] { x.Actions.Count, x.ActionTargets.Count, x.Triggers.Count });
    }
}
