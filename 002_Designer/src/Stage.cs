/*
 * Provides the stage editor: a PictureBox that draws a grid canvas and lets the user select,
 * place, copy, move and delete blocks with the mouse, while it keeps the actions, action targets
 * and triggers that link actions to blocks. Drawing uses three bitmaps: the bare grid, the grid
 * with placed blocks, and the displayed image. Selection frames, the rubber band and placement
 * previews are painted onto the displayed image and later erased by copying cells back from the
 * stage bitmap. CurrentMouseState moves between Default, DragSelect, DragMove and Creating across
 * the mouse handlers, and Creating carries a TemplateBlockSet with the cursor until a click places
 * it. A stage is built empty or from an XMLStage, and SaveXML removes unused actions before it
 * writes everything back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using XMLSystem;
using Designer.Blocks;
using Designer.Actions;

namespace Designer
{
	public class Stage : PictureBox
	{

		#region 変数類はここに書く

		/// <summary>
		/// Grid plus every placed block. Overlays on the output image are erased by copying from
		/// here, so this bitmap must be redrawn whenever blocks are added or removed.
		/// </summary>
		private Bitmap CurrentStageImage;
		/// <summary>
		/// Grid and scale only, with no blocks; DrawDelete uses it to paint a removed block's cell
		/// back to background.
		/// </summary>
		private Bitmap BlankStageImage;
		/// <summary>
		/// The bitmap the control shows (set as Image in CreateInitialImage); overlays are drawn
		/// only here, and Invalidate then repaints.
		/// </summary>
		private Bitmap CurrentOutputImage;
		/// <summary>
		/// Default idles, DragSelect draws a rubber band, DragMove waits to see whether a press on
		/// a selected block becomes a drag, and Creating moves CurrentTemplate with the cursor.
		/// </summary>
		private MouseState CurrentMouseState;
		private Bitmap BlockImages;
		/// <summary>
		/// Single marker for an empty grid cell chosen by a click; CreateBlock turns its cell into
		/// a real block.
		/// </summary>
		private BlankBlock BlankBlock;

		/// <summary>
		/// Client pixel positions; (-1, -1) marks that no press has been recorded, and the
		/// DragSelect move branch draws nothing while X is -1.
		/// </summary>
		private Point ClickStartLocation;
		private Point ClickCurrentLocation;

		/// <summary>
		/// May hold BlankBlock as well as DefaultBlocks, so code that needs real blocks compares
		/// against BlankBlock or checks the type.
		/// </summary>
		private HashSet<BlockBase> SelectedBlockList;

		public HashSet<DefaultBlock> Blocks;

		private HashSet<ActionBase> Actions;

		/// <summary>
		/// Pairs of an action and a block it acts on; one action may have several blocks and one
		/// block several actions.
		/// </summary>
		private HashSet<ActionTarget> ActionTargetList;

		/// <summary>
		/// Pairs of a trigger element and the action it starts; the trigger is one of a block's B,
		/// H or N elements, or a BlankAction.
		/// </summary>
		private HashSet<TriggerObject> TriggerObjectList;

		/// <summary>
		/// Height in pixels of the area above user Y = 0. It sets the canvas height and the
		/// vertical offset of both coordinate conversions, so each constructor assigns it before
		/// CommonInitializeFunc.
		/// </summary>
		public int nGameLength { get; private set; }
		/// <summary>
		/// ConvertToUserLocation10 uses nMargin / 10, so a margin that is not a multiple of 10 is
		/// truncated there; 35 would count as 3.
		/// </summary>
		public int nMargin = 30; //キャンバスの画像横の余白のpx

		/// <summary>
		/// Set while CurrentMouseState is Creating; the Creating branches of the handlers rely on
		/// it.
		/// </summary>
		private TemplateBlockSet CurrentTemplate;
		private MainForm CurrentMainForm;

		/// <summary>
		/// Last position timer1_Tick saw and how many ticks the mouse has stayed there.
		/// </summary>
		private Point pPrevMousePositionForExplanation;
		private int nMouseInterval;

		#endregion

		#region 基本処理類はここに書く


		public Stage(MainForm form,int nGameLength)
		{
			this.nGameLength = nGameLength;
			CommonInitializeFunc();
			CurrentMainForm = form;
		}

		/// <summary>
		/// Blocks are created before actions, and both before targets and triggers, because those
		/// are resolved against Blocks and Actions by ID. The blocks are drawn onto the stage
		/// image, which is then copied whole onto the output image.
		/// </summary>
		public Stage(MainForm form,XMLStage XMLData)
		{
			this.nGameLength = XMLData.Length;
			CommonInitializeFunc();
			

			Graphics stageImageGraphics = Graphics.FromImage(CurrentStageImage);

			CreateBlockFromXMLData(XMLData.Blocks, Blocks);
			foreach (DefaultBlock block in Blocks)
			{
				block.DrawBlockForStage(stageImageGraphics);
			}
			stageImageGraphics.Dispose();
			stageImageGraphics = Graphics.FromImage(CurrentOutputImage);
			stageImageGraphics.DrawImage(CurrentStageImage, new Point(0, 0));
			stageImageGraphics.Dispose();

			CreateActionFromXMLData(XMLData.Actions, Actions);
			CreateActionTargetFromXMLData(XMLData.ActionTargets, Blocks, Actions, ActionTargetList);

			CreateActionTriggerFromXMLData(XMLData.Triggers, Blocks, Actions, TriggerObjectList);

			CurrentMainForm = form;

			return;
		}

		/// <summary>
		/// Adds one DefaultBlock per XML entry, each given the shared BlockImages sheet.
		/// </summary>
		public void CreateBlockFromXMLData(List<XMLBlock> XMLBlocks,HashSet<DefaultBlock> Blocks)
		{
			foreach (XMLBlock XBlock in XMLBlocks)
			{
				Blocks.Add(new DefaultBlock(this, XBlock, BlockImages));
			}
		}

		/// <summary>
		/// Picks the editor action by exact runtime type; a subclass or any type not listed here is
		/// skipped without error, so a new action kind needs its own branch.
		/// </summary>
		public void CreateActionFromXMLData(List<XMLActionBase> XMLActions, HashSet<ActionBase> Actions)
		{
			foreach (XMLActionBase XActionBase in XMLActions)
			{
				
				if (XActionBase.GetType() == typeof(XMLCreateBallAction))
				{
					Actions.Add(new CreateBallAction(this, XActionBase as XMLCreateBallAction));
				}
				else if (XActionBase.GetType() == typeof(XMLLinearMovementAction))
				{
					Actions.Add(new LinearMovementAction(this, XActionBase as XMLLinearMovementAction));
				}
				else if (XActionBase.GetType() == typeof(XMLCreateItemAction))
				{
					Actions.Add(new CreateItemAction(this, XActionBase as XMLCreateItemAction));
				}
				else if (XActionBase.GetType() == typeof(XMLBombAction))
				{
					Actions.Add(new BombAction(this, XActionBase as XMLBombAction));
				}
				else if (XActionBase.GetType() == typeof(XMLBallWarpAction))
				{
					Actions.Add(new BallWarpAction(this, XActionBase as XMLBallWarpAction));
				}
				else if (XActionBase.GetType() == typeof(XMLDeleteBlockAction))
				{
					Actions.Add(new DeleteBlockAction(this, XActionBase as XMLDeleteBlockAction));
				}
				else if (XActionBase.GetType() == typeof(XMLRegenerateBlockAction))
				{
					Actions.Add(new RegenerateBlockAction(this, XActionBase as XMLRegenerateBlockAction));
				}
				else if (XActionBase.GetType() == typeof(XMLBlankAction))
				{
					Actions.Add(new BlankAction(this, XActionBase as XMLBlankAction));
				}
			}
		}
	
		/// <summary>
		/// Each saved target is resolved by its block and action IDs. ElementAt(0) throws when
		/// nothing matches, and the catch skips the entry, so a target naming an ID no block has is
		/// dropped. When several match, the first in set order wins.
		/// </summary>
		public void CreateActionTargetFromXMLData(List<XMLActionTarget> XMLActionTargets,HashSet<DefaultBlock> BlockSet,HashSet<ActionBase> ActionSet,HashSet<ActionTarget> Targets)
		{
			foreach (XMLActionTarget XAT in XMLActionTargets)
			{
				DefaultBlock TargetBlock = null;
				ActionBase TargetAction = null;

				try
				{
					TargetBlock = BlockSet.Cast<DefaultBlock>().Where(DB => DB.sBlockID == XAT.sBlockID).ElementAt(0);
					TargetAction = ActionSet.Cast<ActionBase>().Where(act => act.sActionID == XAT.sActionID).ElementAt(0);
					
				}
				catch
				{
					continue;
				}

				if (TargetBlock != null && TargetAction != null)
				{
					Targets.Add(new ActionTarget(TargetAction, TargetBlock));
				}
			}
		}

		/// <summary>
		/// A trigger is skipped when its action ID is unknown. A block trigger takes the block's B,
		/// H or N element by TriggerType; an action trigger is kept only when the triggering action
		/// is a BlankAction; any other trigger kind adds nothing.
		/// </summary>
		public void CreateActionTriggerFromXMLData(List<XMLTrigger> XMLTriggers, HashSet<DefaultBlock> BlockSet, HashSet<ActionBase> ActionSet, HashSet<TriggerObject> Triggers)
		{
			DefaultBlock TriggerBlock = null;
			ActionBase TriggerAction = null;

			foreach (XMLTrigger XT in XMLTriggers)
			{
				TriggerBlock = null;
				TriggerAction = ActionSet.Cast<ActionBase>().Where(act => act.sActionID == XT.sTargetActionID).FirstOrDefault();
				if (TriggerAction == null) { continue; }

				if (XT.GetType() == typeof(XMLBlockTrigger))
				{
					TriggerBlock = BlockSet.Cast<DefaultBlock>().Where(DB => DB.sBlockID == (XT as XMLBlockTrigger).sTriggerBlockID).FirstOrDefault();
					if (TriggerBlock == null) { continue; }

					switch ((XT as XMLBlockTrigger).TriggerType)
					{
						case TriggerBlockState.B:
							Triggers.Add(new TriggerObject(TriggerBlock.BTriggerElement, TriggerAction));
							break;
						case TriggerBlockState.H:
							Triggers.Add(new TriggerObject(TriggerBlock.HTriggerElement, TriggerAction));
							break;
						case TriggerBlockState.N:
							Triggers.Add(new TriggerObject(TriggerBlock.NTriggerElement, TriggerAction));
							break;
					}
					
				}
				else if (XT.GetType() == typeof(XMLActionTrigger))
				{
					ActionBase TriggerB = null;
					TriggerB = ActionSet.Cast<ActionBase>().Where(act => act.sActionID == (XT as XMLActionTrigger).sTriggerActionID).FirstOrDefault();
					if (TriggerB != null && TriggerB.GetType() == typeof(BlankAction))
					{
						Triggers.Add(new TriggerObject(TriggerB as BlankAction, TriggerAction));
					}
				}
			}
		}

		/// <summary>
		/// メインフォームから変数の各種初期化を実行するための関数
		/// </summary>
		private void CommonInitializeFunc()
		{
			SelectedBlockList = new HashSet<BlockBase>();
			ActionTargetList = new HashSet<ActionTarget>();
			TriggerObjectList = new HashSet<TriggerObject>();

			// Must run before anything draws; it reads nGameLength and nMargin to size the canvas.
			CreateInitialImage();

			// Sprite sheet loaded from the embedded resource, passed to blocks created here and
			// disposed in Dispose.
			BlockImages = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Designer.Blocks.png"));
			BlankBlock = new BlankBlock(this, 0, 0, BlockImages, 320);
			Blocks = new HashSet<DefaultBlock>();

			Actions = new HashSet<ActionBase>();

			ClickStartLocation = new Point(-1, -1);
			ClickCurrentLocation = new Point(-1, -1);

			// Creates the timer and tooltip and hooks the mouse handlers.
			InitializeComponent();

			pPrevMousePositionForExplanation = new Point(-700, 0);
		}

		/// <summary>
		/// ユーザー座標から原点をずらした実際のpxを出力する
		/// </summary>
		/// <param name="UserLocation">ユーザー座標</param>
		/// <returns>ゲーム内でのx、y座標</returns>
		public Point ConvertToDrawLocation(Point UserLocation)
		{
			// The user origin sits nMargin + 600 pixels from the left and nMargin + nGameLength
			// from the top, so user X runs from -600 to 1200 and user Y from -nGameLength to 600.
			// With nGameLength 1000, user (10, 0) draws at pixel (640, 1030).
			Point drawLocation = new Point(UserLocation.X + nMargin+600, nMargin + nGameLength + UserLocation.Y);
			return drawLocation;
		}

		/// <summary>
		/// 実際のクリック位置から0.1mの倍数の座標へ切り捨てを行って変換
		/// </summary>
		/// <param name="ClickedLocation">クリック位置</param>
		/// <returns>0.1mの倍数の座標</returns>
		public Point ConvertToUserLocation10(Point ClickedLocation)
		{
			// Reverses ConvertToDrawLocation on the 10-pixel grid: each part is divided by 10
			// before the offsets are removed, then scaled back. With nGameLength 1000, pixel (645,
			// 1037) gives X 64 - 3 - 60 = 1 and Y 103 - 3 - 100 = 0, so user (10, 0), the cell
			// drawn at (640, 1030).
			Point UserLocation = new Point(ClickedLocation.X / 10 - nMargin / 10, ClickedLocation.Y / 10 - nMargin/10);
			UserLocation.X -= 60;
			UserLocation.Y = -nGameLength / 10 + UserLocation.Y;

			UserLocation.X *= 10;
			UserLocation.Y *= 10;

			return UserLocation;
		}

		/// <summary>
		/// ブロックの複写を開始する関数・選択しているブロックに予想図を表示して保持する
		/// </summary>
		public void StartCopy()
		{
			// No copy starts while a drag or placement is in progress.
			if (CurrentMouseState != MouseState.Default) { return; }

			// Only the first element in set order and the exact type DefaultBlock are checked, so
			// a selection holding only the blank block copies nothing.
			if (SelectedBlockList.Count > 0 && SelectedBlockList.ElementAt(0).GetType() == typeof(DefaultBlock))
			{
				//選択されたブロックをリストにして、それを処理する。
				List<DefaultBlock> Blocks = new List<DefaultBlock>();
				foreach (BlockBase block in SelectedBlockList)
				{
					if (block.GetType() == typeof(DefaultBlock))
					{
						Blocks.Add(block as DefaultBlock);
					}
				}

				//先も一緒に複写しなければならないNativeなActionを抽出、一緒に複写すべき調整先行動を取得する。
				List<ActionBase> NativeActions = this.Actions.Cast<ActionBase>().Where(ab => ab.IsNativeToTheBlock == true).ToList();
				// Only targets that join a native action to a selected block are copied, and the
				// action list is built from them, so a native action with no selected target is
				// left out.
				List<ActionTarget> ActionTargets = ActionTargetList.Cast<ActionTarget>().Where(at => Blocks.Contains(at.Block) == true && NativeActions.Contains(at.Action) == true).ToList();
				List<ActionBase> Actions = ActionTargets.Cast<ActionTarget>().Select(at => at.Action).ToList();
				//先行動の状態による分岐を取得
				// A trigger from a block or blank action outside the copy is left behind, since
				// the copy holds nothing to start it.
				List<TriggerObject> TriggerObjects = TriggerObjectList.Cast<TriggerObject>().Where(TO => Actions.Contains(TO.Action)==true && (TO.Trigger is BlockTriggerElement ? Blocks.Contains((TO.Trigger as BlockTriggerElement).Block) : Actions.Contains(TO.Trigger as ActionBase))).ToList();

				//ここから各方面へのコピーを生成
				List<DefaultBlock> TemplateBlocks = new List<DefaultBlock>();
				// Clones are added in the same order as Blocks and Actions, so a list index maps
				// each original to its copy.
				foreach (DefaultBlock block in Blocks)
				{
					TemplateBlocks.Add(block.Clone());
				}

				List<ActionBase> TemplateActions = new List<ActionBase>();
				foreach (ActionBase TA in Actions)
				{
					TemplateActions.Add(TA.Clone());
				}

				List<ActionTarget> TemplateATs = new List<ActionTarget>();
				List<TriggerObject> TemplateTOs = new List<TriggerObject>();

				// Each link is rebuilt by index: an original's position in Blocks or Actions picks
				// its clone. With Blocks [b0, b1] and a target (a0, b1), the copy joins
				// TemplateActions[0] to TemplateBlocks[1]. An original missing from the lists
				// gives index -1, the indexer throws, and the catch drops every copied link while
				// the copied blocks and actions stay.
				try
				{
					foreach (ActionTarget AT in ActionTargets)
					{
						TemplateATs.Add(new ActionTarget(TemplateActions[Actions.IndexOf(AT.Action)], TemplateBlocks[Blocks.IndexOf(AT.Block)]));
					}
					foreach (TriggerObject TO in TriggerObjects)
					{
						if (TO.Trigger.GetType() == typeof(BlockTriggerElement))
						{
							BlockTriggerElement BTE = (TO.Trigger as BlockTriggerElement);
							switch (BTE.State)
							{
								case TriggerBlockState.B:
									TemplateTOs.Add(new TriggerObject(TemplateBlocks[Blocks.IndexOf(BTE.Block)].BTriggerElement, TemplateActions[Actions.IndexOf(TO.Action)]));
									break;
								case TriggerBlockState.H:
									TemplateTOs.Add(new TriggerObject(TemplateBlocks[Blocks.IndexOf(BTE.Block)].HTriggerElement, TemplateActions[Actions.IndexOf(TO.Action)]));
									break;
								case TriggerBlockState.N:
									TemplateTOs.Add(new TriggerObject(TemplateBlocks[Blocks.IndexOf(BTE.Block)].NTriggerElement, TemplateActions[Actions.IndexOf(TO.Action)]));
									break;
							}
						}
						else if (TO.Trigger.GetType() == typeof(BlankAction))
						{
							// Action triggers are rebuilt only when the trigger is exactly a
							// BlankAction.
							TemplateTOs.Add(new TriggerObject(TemplateActions[Actions.IndexOf(TO.Trigger as ActionBase)] as BlankAction, TemplateActions[Actions.IndexOf(TO.Action)]));
						}
					}
				}
				catch
				{
					TemplateATs.Clear();
					TemplateTOs.Clear();
				}

				// Removes the selection frames from the output before the preview is drawn; the
				// state it resets is set to Creating below.
				ClearSelection();

				CurrentTemplate = new TemplateBlockSet(this, Tool.ToHashSet<DefaultBlock>(TemplateBlocks), Tool.ToHashSet<ActionBase>(TemplateActions), Tool.ToHashSet<ActionTarget>(TemplateATs), Tool.ToHashSet<TriggerObject>(TemplateTOs));
				CurrentTemplate.CurrentDrawLocation = ConvertToUserLocation10(this.PointToClient(Control.MousePosition));

				CurrentMouseState = MouseState.Creating;
				CurrentTemplate.DrawPreSelection(CurrentOutputImage);

				this.Invalidate();
			}
		}

		/// <summary>
		/// ブロックの複製やドラッグからの移動を止める関数。選択を解除する。
		/// </summary>
		public void CancelProcess()
		{
			// While placing, the template is cancelled and its preview erased; in Default or
			// DragMove the selection is dropped. DragSelect matches neither branch, so only the
			// repaint happens.
			if (CurrentMouseState == MouseState.Creating)
			{
				CurrentTemplate.Cancel();
				if (CurrentTemplate != null)
				{
					CurrentTemplate.ClearPreSelection(CurrentStageImage, CurrentOutputImage);
				}
				CurrentTemplate = null;
				CurrentMouseState = MouseState.Default;
			}
			else if (CurrentMouseState == MouseState.Default || CurrentMouseState == MouseState.DragMove)
			{
				ClearSelection();
				CurrentMouseState = MouseState.Default;
			}
			this.Invalidate();
		}

		/// <summary>
		/// ドラッグで移動するときに使う。
		/// </summary>
		public void StartCut()
		{
			// Takes the selected blocks out of Blocks, erases them from both images and carries
			// them in a template. Unlike DeleteSelectedBlock it leaves their targets and triggers
			// in ActionTargetList and TriggerObjectList. The switch to Creating makes later moves
			// take the Creating branch instead of calling this again.
			if (CurrentMouseState == MouseState.DragMove || CurrentMouseState == MouseState.Default)
			{
				HashSet<DefaultBlock> Deleted = new HashSet<DefaultBlock>();

				foreach (BlockBase block in SelectedBlockList)
				{
					if (block.GetType() == typeof(DefaultBlock)) //ほんとはいらない
					{
						Deleted.Add(block as DefaultBlock);
						Blocks.Remove(block as DefaultBlock);
					}
				}

				DrawDelete(Deleted);

				CurrentTemplate = new TemplateBlockSet(this, Deleted);

				CurrentTemplate.CurrentDrawLocation = ConvertToUserLocation10(this.PointToClient(Control.MousePosition));
				CurrentTemplate.DrawPreSelection(CurrentOutputImage);
				CurrentMouseState = MouseState.Creating;

			}
		}

		/// <summary>
		/// マウス位置を0.1mの倍数で切り捨て処理を行って出力
		/// </summary>
		/// <returns></returns>
		public Point GetMouseLocation10()
		{
			return ConvertToUserLocation10(this.PointToClient(Control.MousePosition));
		}

		//マウスが押された時の処理
		private void Stage_MouseDown(object sender, MouseEventArgs e)
		{
			// Only Default reacts; a press in any other state does nothing here.
			switch (CurrentMouseState)
			{
				case MouseState.Default:
					//描画
					RemoveBlankBlockFromSelectedBlockList();

					this.Cursor = Cursors.Arrow;
					ClickStartLocation = this.PointToClient(Control.MousePosition);
					Point loc = ConvertToUserLocation10(ClickStartLocation);

					bool bflag = false;
					foreach (var sb in SelectedBlockList)
					{
						if (sb != BlankBlock)
						{
							// Hit test on a selected block's 60 by 20 cell in 10-unit steps: the
							// pressed cell must lie from the block origin up to 50 further in X
							// and 10 further in Y. A block at (100, 20) is hit by a press at (150,
							// 30) but not at (160, 30).
							if (sb.nLocationX >= loc.X - 50 && sb.nLocationX <= loc.X)
							{
								if (sb.nLocationY >= loc.Y - 10 && sb.nLocationY <= loc.Y)
								{
									bflag = true;
									break;
								}
							}
						}
					}

					// A press on a selected block becomes DragMove, which later decides between a
					// drag and a dialog; anywhere else starts a rubber band.
					if (bflag)
					{
						CurrentMouseState = MouseState.DragMove;

					}
					else
					{
						CurrentMouseState = MouseState.DragSelect;
					}

					break;
			}
		}

		private void Stage_MouseUp(object sender, MouseEventArgs e)
		{
			this.Cursor = Cursors.Arrow;
			switch (CurrentMouseState)
			{
				case MouseState.DragSelect:

					//描画
					var g = Graphics.FromImage(CurrentOutputImage);
					// Erases the last band by copying the same rectangle back from the stage
					// image; ClickCurrentLocation changes only afterwards, so the rectangle still
					// matches what was drawn.
					var rect = GetDrawRectangle();

					g.DrawImage(CurrentStageImage, rect, rect, GraphicsUnit.Pixel);
					g.Dispose();

					ClickCurrentLocation = this.PointToClient(Control.MousePosition);
					this.Invalidate();
					Point loc = ConvertToUserLocation10(ClickStartLocation);
					Point hoge = ConvertToUserLocation10(this.PointToClient(Control.MousePosition));
					// Press and release in the same grid cell count as a click, not a rectangle.
					if (loc.X == hoge.X && loc.Y == hoge.Y)
					{
						DefaultBlock isEx = IsBlockExist(loc);
						if (isEx != null)
						{
							ClearSelectionDisplay();

							// Ctrl adds the clicked block to the selection instead of replacing
							// it.
							if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
								SelectedBlockList.Clear();

							SelectedBlockList.Add(isEx);

							DrawSelectionDisplay();
						}
						else
						{
							ClearSelectionDisplay();
							SelectedBlockList.Clear();
							// The marker is placed only where its 60 by 20 cell fits the canvas: X
							// from -600 to 1140 (1200 - 60), Y from -nGameLength to 580 (600 -
							// 20).
							if (loc.X >= -600 && loc.Y >= -nGameLength && loc.X <= 1140 && loc.Y <= 580)
							{
								BlankBlock.ChangeLocation(loc.X, loc.Y);
								SelectedBlockList.Add(BlankBlock);

								DrawSelectionDisplay();
							}

						}
					}
					else
					{
						//選択処理
						ClearSelectionDisplay();

						if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
							SelectedBlockList.Clear();


						// Orders the corners so L ≤ R and D ≤ U whichever way the drag went; U is
						// simply the larger Y.
						int R, L, U, D;
						R = L = U = D = 0;
						if (loc.X >= hoge.X)
						{
							R = loc.X;
							L = hoge.X;
						}
						else
						{
							L = loc.X;
							R = hoge.X;
						}

						if (loc.Y >= hoge.Y)
						{
							U = loc.Y;
							D = hoge.Y;
						}
						else
						{
							D = loc.Y;
							U = hoge.Y;
						}

						DrawSelectionDisplay();

						foreach (var DB in this.Blocks)
						{
							// A block is selected when its cell overlaps the dragged cells, so an
							// origin up to 50 left of L or 10 below D in Y still counts. Dragging
							// from (0, 0) to (100, 40) selects a block at (-50, -10) but not one
							// at (-60, 0).
							if (DB.nLocationX >= L - 50 && DB.nLocationX <= R)
							{
								if (DB.nLocationY >= D - 10 && DB.nLocationY <= U)
								{
									SelectedBlockList.Add(DB);
								}
							}
						}
						DrawSelectionDisplay();
					}

					CurrentMouseState = MouseState.Default;
					break;

				// Still being in DragMove here means no move happened, since a move calls StartCut
				// and switches to Creating; the press then opens the block's dialog.
				case MouseState.DragMove:
					ShowBlockDialog();
					break;
			}
		}

		private void Stage_MouseMove(object sender, MouseEventArgs e)
		{
			switch (CurrentMouseState)
			{
				case MouseState.Default:
					DefaultBlock isEx = IsBlockExist(ConvertToUserLocation10(this.PointToClient(Control.MousePosition)));
					if (isEx != null)
					{
						this.Cursor = Cursors.Hand;
					}
					else
					{
						this.Cursor = Cursors.Arrow;
					}
					break;

				case MouseState.DragMove:
					StartCut();
					break;
				case MouseState.DragSelect:

					// Control.MouseButtons is read directly, so the band is drawn only while the
					// left button is held.
					if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
					{
						if (ClickStartLocation.X == -1) break;

						DrawSelectionDisplay();

						//描画
						var g = Graphics.FromImage(CurrentOutputImage);
						Rectangle rect = GetDrawRectangle();

						// The old band is copied back from the stage image before the new one is
						// filled in half-transparent yellow, so bands do not pile up.
						g.DrawImage(CurrentStageImage, rect, rect, GraphicsUnit.Pixel);
						ClickCurrentLocation = this.PointToClient(Control.MousePosition);

						Brush brush = new SolidBrush(Color.FromArgb(128, Color.Yellow));
						g.FillRectangle(brush, GetDrawRectangle());
						brush.Dispose();
						g.Dispose();

						this.Invalidate();
					}

					break;

				case MouseState.Creating:
					//描画
					CurrentTemplate.ClearPreSelection(CurrentStageImage, CurrentOutputImage);
					CurrentTemplate.CurrentDrawLocation = ConvertToUserLocation10(this.PointToClient(Control.MousePosition));
					CurrentTemplate.DrawPreSelection(CurrentOutputImage);

					Graphics g1 = Graphics.FromImage(CurrentOutputImage);
					// Here the overlap check gets a Graphics on the output image; Stage_Click
					// passes null and uses only the result.
					CurrentTemplate.IsBlockOverlap(Blocks, g1);
					g1.Dispose();
					this.Invalidate();
					break;
			}
		}

		private void Stage_Click(object sender, EventArgs e)
		{
			// An overlapping template is not placed and placement stays active, so the user can
			// move on and click again.
			if (CurrentMouseState == MouseState.Creating)
			{
				//重複していたら設置しない処理
				if (CurrentTemplate.IsBlockOverlap(Blocks, null))
				{
					return;
				}

				CurrentTemplate.ClearPreSelection(CurrentStageImage, CurrentOutputImage);


				Point loc = ConvertToUserLocation10(this.PointToClient(Control.MousePosition));
				CurrentTemplate.Create(loc.X, loc.Y);
				CurrentMouseState = MouseState.Default;
			}
		}

		private void Stage_MouseLeave(object sender, EventArgs e)
		{
			// Hides the preview while the mouse is outside; the next move in Creating redraws it.
			if (CurrentMouseState == MouseState.Creating)
			{
				CurrentTemplate.ClearPreSelection(CurrentStageImage, CurrentOutputImage);
				this.Invalidate();
			}
		}

		public void StartTemplate(XMLStage XMLData)
		{
			// If building the template throws, the state stays as it was. On success no preview is
			// drawn until the next mouse move draws it.
			try
			{
				CurrentTemplate = new TemplateBlockSet(this, XMLData);
			}
			catch
			{
				return;
			}

			CurrentMouseState = MouseState.Creating;

		}

		/// <summary>
		/// 座標にブロックがあるかどうかの確認処理
		/// </summary>
		/// <param name="p">ユーザー座標</param>
		/// <returns></returns>
		private DefaultBlock IsBlockExist(Point p)
		{
			// Matches when p lies within 50 of a block's X and 10 of its Y, at 10-unit offsets
			// only. A block at (100, 20) matches (50, 10) or (150, 30) but not (155, 20) or (160,
			// 20). The first match in set order wins.
			foreach (var DB in Blocks)
			{
				for (int i = -50; i < 60; i += 10)
				{
					for (int j = -10; j < 20; j += 10)
					{
						if (DB.nLocationX + i == p.X && DB.nLocationY + j == p.Y)
						{
							return DB;
						}
					}
				}
			}
			return null;
		}

		private Rectangle GetDrawRectangle()
		{
			Rectangle rect;
			rect = new Rectangle();

			// Takes the two corners in whichever order they are, so width and height are never
			// negative; equal corners give an empty rectangle.
			if (ClickStartLocation.X > ClickCurrentLocation.X)
			{
				if (ClickStartLocation.Y > ClickCurrentLocation.Y)
				{
					rect.Location = new Point(ClickCurrentLocation.X, ClickCurrentLocation.Y);
					rect.Size = new Size(ClickStartLocation.X - ClickCurrentLocation.X, ClickStartLocation.Y - ClickCurrentLocation.Y);
				}
				else
				{
					rect.Location = new Point(ClickCurrentLocation.X, ClickStartLocation.Y);
					rect.Size = new Size(ClickStartLocation.X - ClickCurrentLocation.X, (-ClickStartLocation.Y + ClickCurrentLocation.Y));
				}
			}
			else
			{
				if (ClickStartLocation.Y > ClickCurrentLocation.Y)
				{
					rect.Location = new Point(ClickStartLocation.X, ClickCurrentLocation.Y);
					rect.Size = new Size((-ClickStartLocation.X + ClickCurrentLocation.X), ClickStartLocation.Y - ClickCurrentLocation.Y);
				}
				else
				{
					rect.Location = new Point(ClickStartLocation.X, ClickStartLocation.Y);
					rect.Size = new Size((-ClickStartLocation.X + ClickCurrentLocation.X), (-ClickStartLocation.Y + ClickCurrentLocation.Y));
				}
			}

			return rect;
		}

		/// <summary>
		/// 選択を解除してはいないけど選択枠を外す処理
		/// </summary>
		private void ClearSelectionDisplay()
		{
			if (SelectedBlockList.Count == 0)
				return;

			var g = Graphics.FromImage(CurrentOutputImage);
			Point p;
			foreach (BlockBase DB in SelectedBlockList)
			{
				p = ConvertToDrawLocation(new Point(DB.nLocationX, DB.nLocationY));
				// Copies the 60 by 20 cell from the stage image onto the output, which removes the
				// frame and keeps whatever the stage image holds there.
				g.DrawImage(CurrentStageImage, new Rectangle(p.X, p.Y, 60, 20), p.X, p.Y, 60, 20, GraphicsUnit.Pixel);

				// For the blank block the previous location is restored too, so its earlier marker
				// does not stay.
				if (BlankBlock.Equals(DB))
				{
					p = ConvertToDrawLocation(new Point(BlankBlock.nPrevLocationX, BlankBlock.nPrevLocationY));
				}

				g.DrawImage(CurrentStageImage, new Rectangle(p.X, p.Y, 60, 20), p.X, p.Y, 60, 20, GraphicsUnit.Pixel);
			}

			g.Dispose();
		}

		/// <summary>
		/// 選択枠を描画するだけの処理
		/// </summary>
		private void DrawSelectionDisplay()
		{
			var g = Graphics.FromImage(CurrentOutputImage);
			Point p;
			foreach (BlockBase DB in SelectedBlockList)
			{
				// Draws onto the output image only, leaving the stage image for
				// ClearSelectionDisplay to restore from.
				DB.DrawBlockForStage(g);

				if (!DB.Equals(BlankBlock))
				{
					p = ConvertToDrawLocation(new Point(DB.nLocationX, DB.nLocationY));
					// Two nested rectangles make a 2-pixel frame inside the 60 by 20 cell; the
					// blank block gets no frame.
					g.DrawRectangle(Pens.Yellow, p.X, p.Y, 59, 19);
					g.DrawRectangle(Pens.Yellow, p.X + 1, p.Y + 1, 57, 17);
				}
			}
			g.Dispose();
			this.Invalidate();
		}

		/// <summary>
		/// 空ブロックを選択リストから除去する処理
		/// </summary>
		private void RemoveBlankBlockFromSelectedBlockList()
		{
			// All frames are erased before the blank block leaves the list, so its marker goes
			// too, and the rest are drawn again.
			ClearSelectionDisplay();

			SelectedBlockList.Remove(BlankBlock);

			DrawSelectionDisplay();
		}

		/// <summary>
		/// 選択解除の処理
		/// </summary>
		private void ClearSelection()
		{
			ClearSelectionDisplay();
			SelectedBlockList.Clear();
			// Also resets CurrentMouseState, so callers that need another state set it afterwards,
			// as StartCopy does.
			CurrentMouseState = MouseState.Default;
		}

		/// <summary>
		/// ステージ全体の背景と目盛りを描画する処理
		/// </summary>
		private void CreateInitialImage()
		{
			// Width is 1800 plus both margins; height is the play length plus 600 below user Y = 0
			// plus both margins. With nGameLength 1000 and nMargin 30 the bitmap is 1860 by 1660.
			BlankStageImage = new Bitmap(1800 + nMargin * 2, nGameLength + nMargin * 2 + 600);

			var g = Graphics.FromImage(BlankStageImage);
			g.FillRectangle(Brushes.White, 0, 0, 1800 + nMargin * 2, nGameLength + nMargin * 2 + 600);
			//一応エリア分けのため発射ステージは分けとく
			g.FillRectangle(Brushes.LightGray, nMargin, nMargin, 600, nGameLength + 600);
			// The gray strips cover user X -600 to 0 and 600 to 1200, leaving 0 to 600 white.
			g.FillRectangle(Brushes.LightGray, nMargin + 1200, nMargin, 600, nGameLength + 600);
			Pen smallPen = new Pen(Brushes.LightGreen, 1);
			Pen largePen = new Pen(Brushes.LightGreen, 3);

			Font lpFont = new Font("MS UI Gothic", 8);

			// Vertical lines every 20 pixels, thick every 100.
			for (int i = 0; i <= 1800; i += 20)
			{
				if (i % 100 == 0)
				{
					g.DrawLine(largePen, nMargin + i, nMargin, nMargin + i, nGameLength + 600 + nMargin);
				}
				else
				{
					g.DrawLine(smallPen, nMargin + i, nMargin, nMargin + i, nGameLength + 600 + nMargin);
				}
			}

			// Lines start at nGameLength % 20 so one falls exactly on user Y = 0, and a line is
			// thick when its user Y is a multiple of 100. With nGameLength 1010 they start at 10,
			// and those at 1010 (Y 0) and 110 (Y -900) are thick.
			for (int i = nGameLength % 20; i <= nGameLength + 600; i += 20)
			{
				if ((i - nGameLength) % 100 == 0)
				{
					g.DrawLine(largePen, nMargin, nMargin + i, 1800 + nMargin, nMargin + i);
				}
				else
				{
					g.DrawLine(smallPen, nMargin, nMargin + i, 1800 + nMargin, nMargin + i);
				}
			}

			//目盛表示
			for (int X = 0; X <= 1800; X += 100)
			{

				// X labels run from -600 to 1200 and repeat every 600 pixels down the canvas.
				for (int nStepY = nGameLength % 600; nStepY < ((nGameLength % 600) + nGameLength + 600); nStepY += 600)
				{
					g.DrawString((X - 600).ToString(), lpFont, Brushes.Blue, nMargin + X - 15, 15 + nStepY);
				}
			}

			// Y labels show user Y every 100 pixels, at the left edge and every 600 pixels across.
			for (int nStepY = nGameLength % 100; nStepY <= (nGameLength % 100) + nGameLength + 600; nStepY += 100)
			{
				for (int X = 0; X <= 1800; X += 600)
				{
					g.DrawString((nStepY - nGameLength).ToString(), lpFont, Brushes.Blue, X, nMargin + nStepY - 3);
				}
			}

			g.Dispose();
			smallPen.Dispose();
			largePen.Dispose();
			lpFont.Dispose();

			//Imageに掲載すると段々と踏み台化ブラウザに入れていく系になってしまうため、一旦Bitmapとしておく
			CurrentStageImage = new Bitmap(BlankStageImage);
			CurrentOutputImage = new Bitmap(BlankStageImage);
			this.Image = CurrentOutputImage;
			this.Size = this.Image.Size;
		}

		/// <summary>
		/// 空ブロックの場所へ規定したブロックを生成する処理
		/// </summary>
		/// <param name="Type">ブロックのタイプ</param>
		public void CreateBlock(BlockType Type)
		{
			// Works only when the blank block is the single selection; the new block takes its
			// location.
			if (SelectedBlockList.Count != 1)
			{
				return;
			}

			if (!SelectedBlockList.ElementAt(0).Equals(BlankBlock))
			{
				return;
			}

			DefaultBlock DB = new DefaultBlock(this, BlankBlock.nLocationX, BlankBlock.nLocationY, BlockImages, Type);

			Blocks.Add(DB);
			var g = Graphics.FromImage(CurrentStageImage);
			// The block is drawn into the stage image only; ClearSelection then copies that cell
			// onto the output, which makes it appear.
			DB.DrawBlockForStage(g);
			g.Dispose();

			ClearSelection();
			SelectedBlockList.Add(DB);

			DrawSelectionDisplay();
		}

		/// <summary>
		/// ブロック集をステージ全体に数だけ追加する処理
		/// </summary>
		/// <param name="Blocks">ブロックリスト</param>
		public void AddBlocks(HashSet<DefaultBlock> Blocks)
		{
			// After the blocks are drawn, the whole stage image is copied onto the output, which
			// also wipes any band or preview left there.
			ClearSelection();
			Graphics g = Graphics.FromImage(CurrentStageImage);
			foreach (var DB in Blocks)
			{
				this.Blocks.Add(DB);
				DB.DrawBlockForStage(g);
			}

			g.Dispose();

			g = Graphics.FromImage(CurrentOutputImage);
			g.DrawImage(CurrentStageImage, new Point(0, 0));
			g.Dispose();

			this.Invalidate();
		}

		/// <summary>
		/// フォームを生成する処理
		/// </summary>
		public void ShowBlockDialog()
		{

			// Returns to Default even when no dialog opens; only the first selected element in set
			// order is shown.
			CurrentMouseState = MouseState.Default;

			if (SelectedBlockList.Count == 0 || SelectedBlockList.ElementAt(0).Equals(BlankBlock))
			{
				return;
			}
			CurrentMainForm.ShowWindow(SelectedBlockList.ElementAt(0));
		}

		/// <summary>
		/// 選択しているブロックを削除するための処理
		/// </summary>
		public void DeleteSelectedBlock()
		{

			Graphics g = Graphics.FromImage(CurrentStageImage);
			Graphics g1 = Graphics.FromImage(CurrentOutputImage);

			foreach (BlockBase BB in SelectedBlockList)
			{
				if (BB != BlankBlock)
				{
					// Links go first, so no target or trigger keeps pointing at the removed block;
					// the block is then painted back to background on both images.
					RemoveActionTarget(BB as DefaultBlock);
					RemoveTriggerObject(BB as DefaultBlock);
					Blocks.Remove(BB as DefaultBlock);

					BB.DrawDelete(g, BlankStageImage);
					BB.DrawDelete(g1, BlankStageImage);
				}
			}

			g.Dispose();
			g1.Dispose();
			// ClearSelection restores the cells from the updated stage image, which removes the
			// frames.
			ClearSelection();

			this.Invalidate();
		}

		/// <summary>
		/// Only repaints the blocks' cells from the blank background on both images; Blocks and the
		/// link sets are unchanged.
		/// </summary>
		public void DrawDelete(HashSet<DefaultBlock> Blocks)
		{
			Graphics g = Graphics.FromImage(CurrentStageImage);
			Graphics g1 = Graphics.FromImage(CurrentOutputImage);

			foreach (var BB in Blocks)
			{
				BB.DrawDelete(g, BlankStageImage);
				BB.DrawDelete(g1, BlankStageImage);
			}

			g.Dispose();
			g1.Dispose();

			this.Invalidate();
		}

		/// <summary>
		/// 行動から先行動として紐づいているブロックを探してくるための関数
		/// </summary>
		/// <param name="action">探しに行くための行動</param>
		/// <returns>先行動したブロックの一覧</returns>
		public HashSet<TriggerBlock> SearchTriggerBlockByAction(ActionBase action)
		{
			HashSet<TriggerBlock> TBs = new HashSet<TriggerBlock>();

			// All three state elements of each block are checked, so one block can appear up to
			// three times with different states.
			foreach (DefaultBlock DB in this.Blocks)
			{
				if (SearchTriggerObject(DB.BTriggerElement).Contains(action))
				{
					TBs.Add(new TriggerBlock { Block = DB, State = TriggerBlockState.B });
				}

				if (SearchTriggerObject(DB.HTriggerElement).Contains(action))
				{
					TBs.Add(new TriggerBlock { Block = DB, State = TriggerBlockState.H });
				}

				if (SearchTriggerObject(DB.NTriggerElement).Contains(action))
				{
					TBs.Add(new TriggerBlock { Block = DB, State = TriggerBlockState.N });
				}
			}

			return TBs;
		}
		#endregion

		#region 以下は自動生成されたコードになります

		/// <summary>
		/// timer1 keeps the Windows Forms default Interval of 100 ms, so the tooltip needs about
		/// half a second of stillness.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Stage
			// 
			this.Click += new System.EventHandler(this.Stage_Click);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Stage_MouseDown);
			this.MouseLeave += new System.EventHandler(this.Stage_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Stage_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Stage_MouseUp);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolTip toolTip1;

		#endregion

		public void RemoveAction(ActionBase Action)
		{
			// Removes every link that involves the action: its targets, the triggers that start
			// it, and the triggers it raises as a trigger element, then the action itself.
			this.RemoveActionTarget(Action);
			this.RemoveTriggerObject(Action);
			TriggerObjectList.RemoveWhere(obj => obj.Trigger.Equals(Action));
			Actions.Remove(Action);
		}

		public void AddActions(HashSet<ActionBase> Actions)
		{
			foreach (ActionBase act in Actions)
			{
				this.Actions.Add(act);
			}
		}
		public void AddAction(ActionBase Action)
		{
			this.Actions.Add(Action);
		}
		public IEnumerable<BlankAction> GetBlankAction()
		{
			// Matches the exact type only, and ToList returns a snapshot.
			return this.Actions.Cast<ActionBase>().Where(action => action.GetType() == typeof(BlankAction)).Select(action => action as BlankAction).ToList();
		}
		public bool SearchAction(ActionBase Action)
		{
			return this.Actions.Contains(Action);
		}

		public List<ActionBase> GetActions()
		{
			// Returns a copy, so callers can change the list without touching the stage's set.
			return Actions.ToList();
		}


		public void AddActionTarget(HashSet<ActionTarget> Targets)
		{
			foreach (ActionTarget at in Targets)
			{
				ActionTargetList.Add(at);
			}
		}

		public void AddActionTarget(ActionBase Action, DefaultBlock Block)
		{
			// Adds only when no target already has this Action and Block, so repeating the call
			// adds nothing.
			if (ActionTargetList.Where(obj => obj.Action.Equals(Action) && obj.Block.Equals(Block)).Count() == 0)
			{
				ActionTargetList.Add(new ActionTarget(Action, Block));
			}
		}

		public void RemoveActionTarget(ActionBase Action, DefaultBlock Block)
		{
			IEnumerable<ActionTarget> TargetObject = ActionTargetList.Where(obj => obj.Action.Equals(Action) && obj.Block.Equals(Block));
			// Matches are copied to a list first, because a HashSet cannot be changed while a
			// query over it is being enumerated.
			List<ActionTarget> RemoveList = TargetObject.ToList();

			foreach (ActionTarget AT in RemoveList)
			{
				ActionTargetList.Remove(AT);
			}
		}


		public void RemoveActionTarget(ActionBase Action)
		{
			IEnumerable<ActionTarget> TargetObject = ActionTargetList.Where(obj => obj.Action.Equals(Action));
			List<ActionTarget> RemoveList = TargetObject.ToList();

			foreach (ActionTarget AT in RemoveList)
			{
				ActionTargetList.Remove(AT);
			}
		}

		public void RemoveActionTarget(DefaultBlock Block)
		{
			IEnumerable<ActionTarget> TargetObject = ActionTargetList.Where(obj => obj.Block.Equals(Block));
			List<ActionTarget> RemoveList = TargetObject.ToList();

			foreach (ActionTarget AT in RemoveList)
			{
				ActionTargetList.Remove(AT);
			}
		}

		public IEnumerable<DefaultBlock> SearchActionTarget(ActionBase Action)
		{
			// Deferred query over ActionTargetList: it is evaluated on each enumeration and
			// reflects later changes.
			IEnumerable<DefaultBlock> TargetObject = ActionTargetList.Where(obj => obj.Action.Equals(Action)).Select(obj => obj.Block);

			return TargetObject;
		}

		public IEnumerable<ActionBase> SearchActionTarget(DefaultBlock Block)
		{
			IEnumerable<ActionBase> TargetObject = ActionTargetList.Where(obj => obj.Block.Equals(Block)).Select(obj => obj.Action);

			return TargetObject;
		}

		public void AddTriggerObject(HashSet<TriggerObject> Triggers)
		{
			foreach (TriggerObject to in Triggers)
			{
				TriggerObjectList.Add(to);
			}
		}

		public void AddTriggerObject(ActionBase Action, TriggerElement Trigger)
		{
			// Adds only when no trigger already pairs this Trigger and Action.
			if (TriggerObjectList.Where(obj => obj.Trigger.Equals(Trigger) && obj.Action.Equals(Action)).Count() == 0)
			{
				TriggerObjectList.Add(new TriggerObject(Trigger, Action));
			}
		}

		public IEnumerable<TriggerElement> SearchTriggerObject(ActionBase Action)
		{
			IEnumerable<TriggerElement> TargetObject = TriggerObjectList.Where(obj => obj.Action.Equals(Action)).Select(obj => obj.Trigger);

			return TargetObject;
		}

		public IEnumerable<ActionBase> SearchTriggerObject(TriggerElement Trigger)
		{
			IEnumerable<ActionBase> TargetObject = TriggerObjectList.Where(obj => obj.Trigger.Equals(Trigger)).Select(obj => obj.Action);

			return TargetObject;
		}

		public void RemoveTriggerObject(ActionBase Action, TriggerElement Trigger)
		{
			List<TriggerObject> RemoveList = TriggerObjectList.Where(obj => obj.Trigger.Equals(Trigger) && obj.Action.Equals(Action)).ToList();
			foreach (TriggerObject TO in RemoveList)
			{
				TriggerObjectList.Remove(TO);
			}
		}

		public void RemoveTriggerObject(DefaultBlock DB)
		{
			// Removes triggers raised by any of the block's three state elements.
			List<TriggerObject> RemoveList = TriggerObjectList.Where(obj => obj.Trigger.Equals(DB.BTriggerElement)).ToList();
			foreach (TriggerObject TO in RemoveList)
			{
				TriggerObjectList.Remove(TO);
			}

			RemoveList = TriggerObjectList.Where(obj => obj.Trigger.Equals(DB.HTriggerElement)).ToList();
			foreach (TriggerObject TO in RemoveList)
			{
				TriggerObjectList.Remove(TO);
			}

			RemoveList = TriggerObjectList.Where(obj => obj.Trigger.Equals(DB.NTriggerElement)).ToList();
			foreach (TriggerObject TO in RemoveList)
			{
				TriggerObjectList.Remove(TO);
			}
		}

		public void RemoveTriggerObject(ActionBase Action)
		{
			List<TriggerObject> RemoveList = TriggerObjectList.Where(obj => obj.Action.Equals(Action)).ToList();
			foreach (TriggerObject TO in RemoveList)
			{
				TriggerObjectList.Remove(TO);
			}
		}

		public void SaveXML(string sFileName)
		{
			// Saving removes unused actions from the stage itself, so it changes the live editor
			// state. Blocks are sorted by their own comparison before they are named.
			List<DefaultBlock> SortedBlockList = Blocks.ToList();
			SortedBlockList.Sort();

			List<BlankAction> BlankActionList = new List<BlankAction>();
			// First pass: a BlankAction that starts nothing, or any other action with no target
			// block, is removed; i steps back after a removal because the set now has one element
			// fewer.
			for (int i = 0; i < Actions.Count; i++)
			{
				ActionBase AB = Actions.ElementAt(i);
				if (AB.GetType() == typeof(BlankAction))
				{
					if (SearchTriggerObject(AB as TriggerElement).Count() == 0)
					{
						RemoveAction(AB);
						i--;
					}
					else
					{
						BlankActionList.Add(AB as BlankAction);
					}
				}
				else if (SearchActionTarget(AB).Count() == 0)
				{
					RemoveAction(AB);
					i--;
				}
			}

			// Repeats while a pass removes a BlankAction: a non-default action that nothing
			// triggers is removed, and removing a BlankAction can leave the actions it started
			// without a trigger. With blank A starting blank B, A goes first, then B on a later
			// scan.
			bool isLoopAble = false;
			do
			{
				isLoopAble = false;
				for (int i = 0; i < Actions.Count; i++)
				{
					ActionBase Ab = Actions.ElementAt(i);
					if (SearchTriggerObject(Ab).Count() == 0 && !Ab.IsDefault)
					{
						RemoveAction(Ab);
						i--;
						if (Ab.GetType() == typeof(BlankAction))
						{
							isLoopAble = true;
							BlankActionList.Remove(Ab as BlankAction);
						}
					}
				}
			} while (isLoopAble == true);

			// A BlankAction whose only started action is itself is removed.
			foreach (BlankAction BA in BlankActionList)
			{
				bool flag = false;
				IEnumerable<ActionBase> Actions = SearchTriggerObject(BA as TriggerElement);
				foreach (ActionBase AB in Actions)
				{
					if (AB != BA)
					{
						flag = true;
						break;
					}
				}
				//全ての行動において使われていない場合
				if (flag == false)
				{
					RemoveAction(BA);
				}
			}

			XMLStage XMLData = new XMLStage();
			XMLData.Length = nGameLength;

			// Blocks and actions are named B and A plus their index in write order; the third
			// sorted block becomes B2.
			for (int i = 0; i < SortedBlockList.Count; i++)
			{
				XMLData.Blocks.Add(SortedBlockList.ElementAt(i).GetXMLData("B" + i.ToString()));
			}
			for (int i = 0; i < this.Actions.Count; i++)
			{
				XMLData.Actions.Add(this.Actions.ElementAt(i).GetXMLData("A" + i.ToString()));
			}

			foreach (ActionTarget AT in ActionTargetList)
			{
				XMLData.ActionTargets.Add(AT.GetXMLData());
			}

			foreach (TriggerObject TO in TriggerObjectList)
			{
				XMLData.Triggers.Add(TO.GetXMLData());
			}

			XMLData.Save(sFileName);

			return;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			Point now = this.PointToClient(Control.MousePosition);

			// The count grows only while the mouse stays put and the stage is in Default; a move
			// or any other state resets it and hides the tooltip.
			if (pPrevMousePositionForExplanation.X == now.X && pPrevMousePositionForExplanation.Y == now.Y && CurrentMouseState == MouseState.Default)
			{
				nMouseInterval++;
			}
			else
			{
				nMouseInterval = 0;
				pPrevMousePositionForExplanation = new Point(now.X, now.Y);
				toolTip1.Hide(this);
			}

			if (nMouseInterval >= 5)
			{
				// Shown only on the fifth still tick, so later ticks do not reopen it while the
				// mouse rests.
				if (nMouseInterval == 5)
				{
					DefaultBlock isEx = IsBlockExist(ConvertToUserLocation10(this.PointToClient(Control.MousePosition)));
					if (isEx != null)
					{
						toolTip1.Show(isEx.ShowExplanation(), this, now.X + 16, now.Y + 16);
					}
				}
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			// Frees the canvas bitmaps and the sprite sheet after the base control.
			CurrentOutputImage.Dispose();
			CurrentStageImage.Dispose();
			BlankStageImage.Dispose();
			BlockImages.Dispose();
		}
	}
}
