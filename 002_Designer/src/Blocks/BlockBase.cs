/*
 * Base for drawable stage cells: each holds a stage location, a sprite sheet and which 60×20
 * region of that sheet it draws. Stage drawing maps the location through its Stage, while template
 * drawing offsets the location directly. DrawDelete paints the matching patch of a background
 * image over the cell.
 */
using System.Drawing;

namespace Designer.Blocks
{
    /// <summary>
    /// ゲーム上の１マスを表すクラスです。
    /// </summary>
    public class BlockBase : IDesignerElement
    {
        protected Bitmap BlockImages;                        // ブロック画像

        /// <summary>
        /// Only Top is read when drawing; every cell sprite is 60 wide and 20 high and starts at x
        /// 0.
        /// </summary>
        private Rectangle BlockImageRectangle;               // ブロック画像の領域(BlockImages by)

        public Stage Stage;

        /// <summary>
        /// (スクロール前)横座標を表します。
        /// </summary>
        public int nLocationX
        {
            get;
            set;
        }

        /// <summary>
        /// (スクロール前)縦座標を表します。
        /// </summary>
        public int nLocationY
        {
            get;
            set;
        }

        /// <summary>
        /// BlocksクラスのDataGridに設置用に表示するBlockBaseを生成します。
        /// </summary>
        /// <param name="BlockImages">ブロック画像</param>
        /// <param name="nBlockImageLocation">ブロック画像が始まるy座標</param>
        public BlockBase(Stage Stage, int nLocationX, int nLocationY, Bitmap BlockImages, int nBlockImageLocation)
        {
            this.nLocationX = nLocationX;
            this.nLocationY = nLocationY;
            this.BlockImages = BlockImages;
            // For example, an nBlockImageLocation of 40 selects the sheet region from y 40 to y
            // 60.
            this.BlockImageRectangle = new Rectangle(0, nBlockImageLocation, 60, 20);
            this.Stage = Stage;
        }

        public void DrawBlockForStage(Graphics GRA)
        {
            Point P = Stage.ConvertToDrawLocation(new Point(this.nLocationX, this.nLocationY));

            GRA.DrawImage(BlockImages, new Rectangle(P.X, P.Y, 60, 20),
                0, this.BlockImageRectangle.Top, 60, 20, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// X and Y are a plain offset added to the stored location, with no stage conversion.
        /// </summary>
        public void DrawBlockForTemplate(Graphics GRA, int X, int Y)
        {
            GRA.DrawImage(BlockImages, new Rectangle(this.nLocationX + X, this.nLocationY + Y, 60, 20),
                0, this.BlockImageRectangle.Top, 60, 20, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// The source region is taken at the same position as the destination, so BlankImage must
        /// line up pixel for pixel with the drawing surface.
        /// </summary>
        public void DrawDelete(Graphics GRA, Bitmap BlankImage)
        {
            Point P = Stage.ConvertToDrawLocation(new Point(nLocationX, nLocationY));

            GRA.DrawImage(BlankImage, new Rectangle(P.X,  P.Y, 60, 20),
                P.X, P.Y, 60, 20, GraphicsUnit.Pixel);
        }

        public BlockBase()
        {

        }

        /// <summary>
        /// Does nothing here; subclasses override it to open their property editor.
        /// </summary>
        public virtual void ShowDialog()
        {

        }

    }

}
