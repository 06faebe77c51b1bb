/*
 * Plays stage files built in code, first end to end through GameRun with a key script and the
 * returned screen text, then frame by frame on a NormalStage whose blocks, balls, bar and side bar
 * the tests read directly. The static helpers assemble an XMLStage from blocks, actions, action
 * targets and triggers, save it to one temporary file and load it back, so every stage passes
 * through its saved XML form. Build points the Screen field at the writer GameRun.Keys returns, so
 * a test can read the text shown while it steps. Dispose puts Console input and output back after
 * each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DxLibDLL;
using XMLSystem;
using BlockShooterDX;
using BlockShooterDX.Stage;
using BlockShooterDX.Stage.GameObject;
using Xunit;

/// <summary>
/// A stage file played to its end: the jobs through the real Main (GameRun) or through NormalStage
/// built as StageLoader builds it, then the rules they rest on.
/// </summary>
public class StageTests : IDisposable
{
    /// <summary>
    /// Taken when xUnit creates the instance for a test, so Dispose can restore whatever was set in
    /// their place during it.
    /// </summary>
    readonly TextReader OldIn = Console.In;
    readonly TextWriter OldOut = Console.Out;
    /// <summary>
    /// Reassigned by Build; the frame-by-frame tests read shown messages from it, while tests using
    /// GameRun.Run read the string it returns instead.
    /// </summary>
    StringWriter Screen = new StringWriter();

    public void Dispose()
    {
        Console.SetIn(OldIn);
        Console.SetOut(OldOut);
    }

    static XMLBlock Block(string sID, BlockType Type, int nHP, int X, int Y)
    {
        return new XMLBlock { sBlockID = sID, Type = Type, nBlockHP = nHP, X = X, Y = Y };
    }

    static XMLStage NewStage(int nLength, params XMLBlock[] Blocks)
    {
        var Stage = new XMLStage { Length = nLength };
        Stage.Blocks.AddRange(Blocks);
        return Stage;
    }

    /// <summary>
    /// Adds the action and one target row per block ID, each pairing the action's ID with that
    /// block; with no IDs, as for a Blank action, only the action is added.
    /// </summary>
    static void Act(XMLStage Stage, XMLActionBase Action, params string[] Targets)
    {
        Stage.Actions.Add(Action);
        foreach (string sBlock in Targets)
        {
            Stage.ActionTargets.Add(new XMLActionTarget { sActionID = Action.sActionID, sBlockID = sBlock });
        }
    }

    /// <summary>
    /// A block trigger: sAction runs when block sBlock reaches State.
    /// </summary>
    static void On(XMLStage Stage, string sAction, string sBlock, TriggerBlockState State)
    {
        Stage.Triggers.Add(new XMLBlockTrigger { sTargetActionID = sAction, sTriggerBlockID = sBlock, TriggerType = State });
    }

    /// <summary>
    /// An action trigger: sAction runs after sBlankAction has run.
    /// </summary>
    static void On(XMLStage Stage, string sAction, string sBlankAction)
    {
        Stage.Triggers.Add(new XMLActionTrigger { sTargetActionID = sAction, sTriggerActionID = sBlankAction });
    }

    /// <summary>A native action fired by the block's B and N triggers, as the Designer gives item, ball and bomb blocks.</summary>
    static void Native(XMLStage Stage, XMLActionBase Action, string sBlock)
    {
        Action.IsNativeToTheBlock = true;
        Act(Stage, Action, sBlock);
        // Both B and N are joined, so the action runs whether the block is ended by a ball or in
        // another way.
        On(Stage, Action.sActionID, sBlock, TriggerBlockState.B);
        On(Stage, Action.sActionID, sBlock, TriggerBlockState.N);
    }

    static string Save(XMLStage Stage)
    {
        // Every save uses this one path, so each call overwrites the last stage; each caller loads
        // the file before the next save.
        string sFile = Path.Combine(Path.GetTempPath(), "StageTests.xml");
        Stage.Save(sFile);
        return sFile;
    }

    /// <summary>Builds the saved stage as StageLoader does, with the key script for the stand-in.</summary>
    NormalStage Build(XMLStage Stage, string Keys)
    {
        // Later assertions read messages such as Miss!! and Game Over... from this writer.
        Screen = GameRun.Keys(Keys);
        var CL = new ContentLoader(new Setting());
        // The stage is loaded back from the file, so the test plays what XMLStage.Load reads
        // rather than the object it built.
        return new NormalStage(CL, XMLStage.Load(Save(Stage)), new BlockShooterDX.Design.ModernDesign(CL));
    }

    /// <summary>Runs frames as the game loop does; false once the stage has ended.</summary>
    static bool Step(NormalStage Stage, int nFrames)
    {
        for (int i = 0; i < nFrames; i++)
        {
            // A false result means the stage has ended; that frame is neither drawn nor flipped.
            if (!Stage.CalculateNext())
            {
                return false;
            }
            Stage.DrawNext();
            DX.ScreenFlip();
        }
        return true;
    }

    static BlockBase Find(NormalStage Stage, string sID)
    {
        // First throws when no active block has the ID, which fails the test at once.
        return Stage.GetActiveBlockList().First(b => b.sID == sID);
    }

    static Ball NewBall(NormalStage Stage, float X, float Y, double dX, double dY)
    {
        // The float position is truncated to int for the Ball constructor.
        return new Ball(Stage, Stage.CL, Stage.DesignSet.GameDesignHandle, (int)X, (int)Y, dX, dY);
    }

    // ---- the jobs ----

    [Fact]
    public void LoadShowsNowLoadingReadyAndGoAndBadFilesEndQuietly()
    {
        // Three thousand blocks above the screen, so that loading outlasts the first frames.
        var Big = NewStage(6000);
        // Block i sits in column i % 10 and row i / 10: block 25 is at x 300, y -5960, and the
        // last row ends at y -20, so 300 rows rise above the screen.
        Big.Blocks.AddRange(Enumerable.Range(0, 3000).Select(i => Block("b" + i, BlockType.DefaultBlock2, 2, i % 10 * 60, -6000 + i / 10 * 20)));
        string Screen = GameRun.Run("NONE 200", Save(Big));
        int nLoading = Screen.IndexOf("Now Loading..."), nReady = Screen.IndexOf("Ready?");
        // The three messages must appear in this order: loading text, then Ready?, then GO!!.
        Assert.True(nLoading >= 0 && nLoading < nReady && nReady < Screen.IndexOf("GO!!"));

        // The design chosen in the Option menu is the one the stage is played with.
        var Loader = new StageLoader(new ContentLoader(new Setting { UserMode = UserModeDesignSelection.Antique }), Save(NewStage(300)));
        // Disp is a private DisplayBase field, read by reflection; once set it holds the
        // NormalStage the loader built.
        var Disp = typeof(DisplayBase).GetField("Disp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // Polls at most 100 times, 20 ms apart, until Disp is set; CalculateNext must keep
        // returning true while the loader waits.
        for (int i = 0; i < 100 && Disp.GetValue(Loader) == null; i++)
        {
            Assert.True(Loader.CalculateNext());
            Thread.Sleep(20);
        }
        Assert.IsType<BlockShooterDX.Design.AntiqueDesign>(((NormalStage)Disp.GetValue(Loader)).DesignSet);

        string sBad = Path.Combine(Path.GetTempPath(), "NotAStage.xml");
        // Well-formed XML with other elements, which must never reach Ready?.
        File.WriteAllText(sBad, "<Foo><Bar /></Foo>");
        Assert.DoesNotContain("Ready?", GameRun.Run("NONE 100", sBad));
        // A missing file opens the title menu instead.
        Assert.Contains("Start Game", GameRun.Run("NONE 100", sBad + ".missing"));
    }

    [Fact]
    public void PlayMovesTheBarBreaksBlocksByHpScoresAndCatchesItems()
    {
        var S = NewStage(300, Block("item", BlockType.ItemBlock, 2, 310, 420), Block("hp", BlockType.DefaultBlock4, 4, 120, 300),
            Block("ball", BlockType.BallBlock2, 2, 400, 45));
        Native(S, new XMLCreateItemAction { sActionID = "i", Type = ItemType.BallSpeedUp, nParameter = 600 }, "item");
        Native(S, new XMLCreateBallAction { sActionID = "c", nNumberOfBalls = 2 }, "ball");
        // The bar rests for 120 frames, then moves right for 10.
        var Stage = Build(S, "NONE 120;RIGHT 10");
        var SideBar = Stage.DesignSet.SideBar;

        Step(Stage, 160);
        Assert.Equal(340, Stage.CurrentBar.fLocationX);
        // The item block broke at the first touch (50), the HP 4 block took one hit (10).
        Assert.Equal(new[] { 0, 2, 60 }, new[] { Find(Stage, "item").nBlockHP, Find(Stage, "hp").nBlockHP, SideBar.nScore });
        Step(Stage, 20);
        // The falling item reached the bar: 100 points and its effect on the side bar.
        Assert.True(SideBar.EffectiveData.IsEffective(ItemType.BallSpeedUp));
        // 60 plus 100 for the caught item.
        Assert.Equal(160, SideBar.nScore);
        Step(Stage, 30);
        // One ball plus the two that action c creates.
        Assert.Equal(3, Stage.GetBallList().Count);
        Step(Stage, 40);
        Assert.False(Find(Stage, "hp").bExist);
        Assert.Equal(260, SideBar.nScore);
    }

    [Fact]
    public void LaserAndBombFireOnlyAfterASecondAndSpendOneUnit()
    {
        // Z is held 30 frames, released for one, then held 70, so only the second hold lasts past
        // a second; each X is held 130 frames with 5 free frames between.
        var Stage = Build(NewStage(300, Block("a", BlockType.DefaultBlock2, 2, 270, 190), Block("b", BlockType.DefaultBlock4, 4, 120, 420)),
            "NONE 120;Z 30;NONE 1;Z 70;NONE 40;X 130;NONE 5;X 130;NONE 5;X 130;NONE 5");
        var SideBar = Stage.DesignSet.SideBar;

        Step(Stage, 151);
        // After 151 frames (120 + 30 + 1) no unit is spent: the 30-frame hold fired nothing.
        Assert.Equal(2, SideBar.fRazor);
        Step(Stage, 72);
        // 72 frames later the long hold has fired a laser and spent one unit.
        Assert.Equal(1, SideBar.fRazor);
        Assert.NotEmpty(Stage.RazorList);
        Step(Stage, 38);
        Assert.False(Find(Stage, "a").bExist);
        // 50 for breaking a.
        Assert.Equal(50, SideBar.nScore);

        // Each bomb takes 2 HP from the blocks in range; with no unit left X does nothing.
        Step(Stage, 135);
        Assert.Equal(new[] { 1f, 2f }, new[] { SideBar.fBomb, Find(Stage, "b").nBlockHP });
        Step(Stage, 135);
        Assert.Equal(0, SideBar.fBomb);
        Assert.False(Find(Stage, "b").bExist);
        // The third X hold finds no bomb left; Step returning true shows the stage is still
        // running.
        Assert.True(Step(Stage, 135));
        // 50 for a and 50 for b, which the second bomb ended.
        Assert.Equal(100, SideBar.nScore);
    }

    [Fact]
    public void BlockActionsRunAsStageCreatorJoinsThem()
    {
        var S = NewStage(300,
            Block("sw", BlockType.SolidBlock, 0, 310, 420), Block("w", BlockType.WarpBlock, 2, 30, 240),
            Block("k", BlockType.SwitchBlock, 2, 0, 205), Block("d", BlockType.DefaultBlock2, 2, 480, 90),
            Block("bb", BlockType.BombBlock, 2, 480, 150), Block("n1", BlockType.BallBlock2, 2, 420, 150),
            Block("m", BlockType.DefaultBlock3, 3, 270, 460));
        // The ball's first touch of sw (H) warps it to w; it then breaks k (B), which deletes d; d's
        // end (N) bombs bb, whose blast ends n1 (N), which releases two balls; d comes back 30
        // frames later. A Blank action after 20 frames moves m and drops a life item on the bar.
        Act(S, new XMLBallWarpAction { sActionID = "warp" }, "w");
        On(S, "warp", "sw", TriggerBlockState.H);
        Act(S, new XMLDeleteBlockAction { sActionID = "del" }, "d");
        On(S, "del", "k", TriggerBlockState.B);
        Act(S, new XMLBombAction { sActionID = "bomb", nRange = 30 }, "bb");
        Act(S, new XMLRegenerateBlockAction { sActionID = "regen", nDelay = 30 }, "d");
        On(S, "bomb", "d", TriggerBlockState.N);
        On(S, "regen", "d", TriggerBlockState.N);
        Act(S, new XMLCreateBallAction { sActionID = "balls", nNumberOfBalls = 2 }, "n1");
        On(S, "balls", "n1", TriggerBlockState.N);
        Act(S, new XMLBlankAction { sActionID = "start", IsDefault = true, nDelay = 20, Type = ActionTriggerType.On });
        Act(S, new XMLLinearMovementAction { sActionID = "move", nDirectionX = 2, nDuration = 10 }, "m");
        Act(S, new XMLCreateItemAction { sActionID = "gift", Type = ItemType.OneLife }, "m");
        On(S, "move", "start");
        On(S, "gift", "start");
        var Stage = Build(S, "NONE 200");

        Step(Stage, 130);
        Assert.Equal(new[] { true, false, false, false, false, false }, new[] { "sw", "w", "k", "d", "bb", "n1" }.Select(s => Find(Stage, s).bExist));
        // The first ball plus the two that n1 releases.
        Assert.Equal(3, Stage.GetBallList().Count);
        Step(Stage, 30);
        Assert.Equal(320, Find(Stage, "m").fLocationX);
        Assert.Equal(3, Stage.DesignSet.SideBar.fLife);
        // d is back, regenerated 30 frames after its N trigger.
        Assert.True(Find(Stage, "d").bExist);
    }

    [Fact]
    public void PauseContinuesOrQuitsTheStage()
    {
        // ESCAPE pauses and Z resumes; UP then drives the bar into s for a miss; a second pause
        // with DOWN then Z quits, after which no GO!! or Miss!! may follow.
        string Screen = GameRun.Run("NONE 150;ESCAPE;NONE 60;Z;NONE 60;UP 60;NONE 30;ESCAPE;NONE 60;DOWN;NONE 10;Z;NONE 300",
            Save(NewStage(300, Block("s", BlockType.SolidBlock, 0, 270, 300))));
        Assert.Contains("ゲームを再開します。", Screen);
        Assert.Contains("Miss!!", Screen.Substring(Screen.IndexOf("Pause")));
        string Quit = Screen.Substring(Screen.IndexOf("ゲームを中止します。"));
        Assert.DoesNotContain("GO!!", Quit);
        Assert.DoesNotContain("Miss!!", Quit);
    }

    [Fact]
    public void EndShowsGameOverAfterTheLastLifeAndClearPastTheGoalLine()
    {
        var Column = NewStage(2000, Block("s1", BlockType.SolidBlock, 0, 60, 440), Block("s2", BlockType.SolidBlock, 0, 60, 340),
            Block("s3", BlockType.SolidBlock, 0, 60, 240));
        // The bar goes left for 60 frames, then up into s1, s2 and s3 in turn, with 250 frames
        // between pushes.
        string Screen = GameRun.Run("NONE 125;LEFT 60;UP 20;NONE 250;UP 30;NONE 250;UP 30;NONE 250", Save(Column));
        string[] Misses = Screen.Split(new[] { "Miss!!" }, StringSplitOptions.None);
        // Three misses split the text into four parts; Game Over... and Game Score must come after
        // the third.
        Assert.Equal(4, Misses.Length);
        Assert.Contains("Game Over...", Misses[3]);
        Assert.Contains("Game Score", Misses[3]);

        // A stage of length 0 with no blocks, where holding UP must lead to Game Clear!!.
        Screen = GameRun.Run("NONE 125;UP 150;NONE 60", Save(NewStage(0)));
        Assert.Contains("Game Clear!!", Screen.Substring(Screen.IndexOf("GO!!")));
    }

    // ---- the rules ----

    [Fact]
    public void BallsBounceOffBarWallsAndBlocksAndHitsTakeHp()
    {
        var Stage = Build(NewStage(300, Block("solid", BlockType.SolidBlock, 0, 60, 100), Block("h3", BlockType.DefaultBlock3, 3, 240, 100),
            Block("hold", BlockType.DefaultBlock4, 4, 420, 300)), "");
        // 121 frames carry the stage past its start before blocks are hit directly.
        Step(Stage, 121);
        // Places a ball 18 below the block's location moving straight up, requires Judge to report
        // a hit and applies that hit to the ball's direction.
        Func<string, Ball> HitFromBelow = sID =>
        {
            var b = Find(Stage, sID);
            var ball = NewBall(Stage, b.fLocationX, b.fLocationY + 18, 0, -1);
            Assert.True(b.Judge(ball));
            ball.ChangeAfterBlockHit();
            return ball;
        };

        // HP 0 turns the ball and never breaks (5); HP above 2 loses 2 and turns it (10); HP 1
        // lets the ball through and breaks (50).
        Assert.True(HitFromBelow("solid").dCurrentDirectionY > 0);
        Assert.True(HitFromBelow("h3").dCurrentDirectionY > 0);
        Assert.Equal(new[] { 0, 1 }, new[] { Find(Stage, "solid").nBlockHP, Find(Stage, "h3").nBlockHP });
        Assert.True(HitFromBelow("h3").dCurrentDirectionY < 0);
        Assert.True(Stage.IsInTheBrokenBlockList(Find(Stage, "h3")));
        Assert.False(Stage.IsInTheBrokenBlockList(Find(Stage, "solid")));
        // 5 for solid, 10 for the first h3 hit (3 to 1), 50 for its break: 65.
        Assert.Equal(65, Stage.DesignSet.SideBar.nScore);

        // A ball deep inside a block is held there and comes out when the block breaks.
        var Hold = Find(Stage, "hold");
        var Bar = Stage.CurrentBar;
        // A ball at the block's own location is held rather than hit; holding sets HP 4 to 2.
        Assert.False(Hold.Judge(NewBall(Stage, Hold.fLocationX, Hold.fLocationY, 0, 1)));
        Assert.Equal(2, Hold.nBlockHP);
        Hold.DeleteBlockOutside();
        Step(Stage, 1);
        // Deleting the block frees the held ball at the block's x.
        Assert.Contains(Stage.GetBallList(), b => Math.Abs(b.fLocationX - Hold.fLocationX) < 1);
        // Regenerated, it holds nothing: the next ball held starts anew at HP 2.
        Step(Stage, 30);
        // Regenerated with an empty ball list, so no ball is held when the next one arrives.
        Hold.Regenerate(new System.Collections.Generic.List<Ball>(), Bar);
        Assert.False(Hold.Judge(NewBall(Stage, Hold.fLocationX, Hold.fLocationY, 0, 1)));
        Assert.Equal(2, Hold.nBlockHP);

        // A ball 18 above the bar moving down must turn upward.
        var Down = NewBall(Stage, Bar.fLocationX, Bar.fLocationY - 18, 0, 1);
        Bar.Judge(Down);
        Assert.True(Down.dCurrentDirectionY < 0);
        // A ball at x 12 moving left is stopped at x 10 and turned right within one CalculateNext.
        var Left = NewBall(Stage, 12, 300, -1, 0);
        Left.CalculateNext(Stage.DesignSet.SideBar.EffectiveData, 0);
        Assert.Equal(new[] { 10f, 1f }, new[] { Left.fLocationX, (float)Left.dCurrentDirectionX });
    }

    [Fact]
    public void BlocksListedBottomUpAreJoinedToTheBlockInTheRowBelow()
    {
        // lo is listed first and hi sits 20 above it in the same column.
        var Stage = Build(NewStage(300, Block("lo", BlockType.DefaultBlock2, 2, 120, 300), Block("hi", BlockType.DefaultBlock2, 2, 120, 280)), "");
        Step(Stage, 121);
        BlockBase Lo = Find(Stage, "lo"), Hi = Find(Stage, "hi");
        Assert.Same(Lo, Hi.DownBlock);
        Assert.Same(Hi, Lo.TopBlock);
        Assert.Null(Hi.TopBlock);
    }

    [Fact]
    public void TriggerStatesFireOnHitOnBreakByBallAndOnOtherBreaks()
    {
        var S = NewStage(300, Block("t", BlockType.DefaultBlock6, 6, 60, 100), Block("u", BlockType.DefaultBlock2, 2, 240, 100),
            Block("mh", BlockType.DefaultBlock2, 2, 0, 200), Block("mb", BlockType.DefaultBlock2, 2, 120, 200),
            Block("mn", BlockType.DefaultBlock2, 2, 240, 200), Block("mo", BlockType.DefaultBlock2, 2, 360, 200));
        // Each marker is deleted by its own action, so a marker gone shows which trigger state
        // fired.
        foreach (var Marker in new[] { "mh", "mb", "mn", "mo" })
        {
            Act(S, new XMLDeleteBlockAction { sActionID = "d" + Marker }, Marker);
        }
        On(S, "dmh", "t", TriggerBlockState.H);
        On(S, "dmb", "t", TriggerBlockState.B);
        On(S, "dmn", "t", TriggerBlockState.N);
        On(S, "dmn", "u", TriggerBlockState.N);
        On(S, "dmo", "t", TriggerBlockState.O);
        On(S, "dmo", "u", TriggerBlockState.O);
        var Stage = Build(S, "");
        Step(Stage, 121);
        var T = Find(Stage, "t");
        // A block counts as gone while waiting in the broken list or once it no longer exists.
        Func<string, bool> Gone = sID => Stage.IsInTheBrokenBlockList(Find(Stage, sID)) || !Find(Stage, sID).bExist;

        T.Judge(NewBall(Stage, T.fLocationX, T.fLocationY + 18, 0, -1));
        // One hit on t (HP 6) fires only H.
        Assert.Equal(new[] { true, false, false }, new[] { Gone("mh"), Gone("mb"), Gone("mn") });
        T.Judge(NewBall(Stage, T.fLocationX, T.fLocationY + 18, 0, -1));
        T.Judge(NewBall(Stage, T.fLocationX, T.fLocationY + 18, 0, -1));
        // Three hits break t by ball, firing B but not N.
        Assert.Equal(new[] { true, false }, new[] { Gone("mb"), Gone("mn") });
        // Bombs, lasers and actions end a block "not by ball": once only.
        Assert.Equal(0, Find(Stage, "u").EditBlockHPOutSide(-2));
        Assert.False(Find(Stage, "u").DeleteBlockOutside(true));
        Step(Stage, 1);
        // The next frame runs dmn from u's N; mo is still there.
        Assert.Equal(new[] { true, false }, new[] { Gone("mn"), Gone("mo") });
    }

    [Fact]
    public void BlankActionsChainAfterTheirDelaysAndTurnActionsOff()
    {
        var S = NewStage(300, Block("m1", BlockType.DefaultBlock2, 2, 0, 100), Block("z", BlockType.DefaultBlock2, 2, 240, 100));
        // start runs after 10 frames, relay 5 frames later, and del then removes m1; zig runs from
        // the start until stop turns it off after 27.
        Act(S, new XMLBlankAction { sActionID = "start", IsDefault = true, nDelay = 10, Type = ActionTriggerType.On });
        Act(S, new XMLBlankAction { sActionID = "relay", nDelay = 5, Type = ActionTriggerType.On });
        Act(S, new XMLDeleteBlockAction { sActionID = "del" }, "m1");
        On(S, "relay", "start");
        On(S, "del", "relay");
        Act(S, new XMLLinearMovementAction { sActionID = "zig", IsDefault = true, nDirectionX = 1, nDuration = 5, bZigzag = true }, "z");
        Act(S, new XMLBlankAction { sActionID = "stop", IsDefault = true, nDelay = 27, Type = ActionTriggerType.Off });
        On(S, "zig", "stop");
        var Stage = Build(S, "");

        Step(Stage, 125);
        var Z = Find(Stage, "z");
        // zig has moved z from 270 by 1 a frame for 5 frames to 275; the next 5 bring it back.
        Assert.Equal(275, Z.fLocationX);
        Step(Stage, 5);
        Assert.Equal(270, Z.fLocationX);
        Assert.True(Find(Stage, "m1").bExist);
        Step(Stage, 10);
        Assert.False(Find(Stage, "m1").bExist);
        Step(Stage, 20);
        Assert.Equal(272, Z.fLocationX);
    }

    [Fact]
    public void LivesGoOnlyWhenTheBarHitsABlockAndTheEndsCountTheirBonuses()
    {
        var Stage = Build(NewStage(2000, Block("s1", BlockType.SolidBlock, 0, 60, 440), Block("s2", BlockType.SolidBlock, 0, 60, 340),
            Block("s3", BlockType.SolidBlock, 0, 60, 240)), "NONE 120;LEFT 60;UP 20;NONE 240;UP 30;NONE 240;UP 30;NONE 450;Z");
        var SideBar = Stage.DesignSet.SideBar;

        Step(Stage, 200);
        Assert.Contains("Miss!!", Screen.ToString());
        Assert.Equal(2, SideBar.fLife);
        // The miss cost one life, and s1, the block the bar hit, went to the broken list.
        Assert.True(Stage.IsInTheBrokenBlockList(Find(Stage, "s1")));
        Step(Stage, 120);
        Assert.Equal(1, SideBar.fLife);
        Step(Stage, 280);
        Assert.Equal(0, SideBar.fLife);
        // At 0 lives after the third miss, Game Over is not yet shown.
        Assert.DoesNotContain("Game Over", Screen.ToString());
        // The end screen takes Z once its fade and square transitions (260 frames) are over.
        Assert.False(Step(Stage, 700));
        Assert.Contains("Game Over...", Screen.ToString());
        Assert.True(Stage.bGameEnded && !Stage.bCleared);
        // On game over the stage total is the side bar score plus 2000.
        Assert.Equal(SideBar.nScore + 2000, Stage.nScore);

        // An empty stage, cleared by holding UP and closed by ESCAPE on the end screen.
        Stage = Build(NewStage(0), "NONE 120;UP 130;NONE 300;ESCAPE");
        Assert.False(Step(Stage, 600));
        Assert.True(Stage.bGameEnded && Stage.bCleared);
        Assert.Equal(18000, Stage.nScore);
    }
}
