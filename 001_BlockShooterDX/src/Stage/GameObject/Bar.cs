/*
 * Player-controlled 100 by 20 bar. CalculateNext moves it with the arrow keys inside a margin of
 * the field. Judge pushes an overlapping ball out and aims it away from the bar's centre, using
 * IsBallInsideArea for the overlap and IsBallAbove to tell which side the ball came from.
 * CheckBlockHit plays the miss sound when the bar touches an existing block, removes nearby blocks
 * and spawns a new ball if none remain on the stage.
 */
using BlockShooterDX.Design.SideBar;
using DxLibDLL;
using System.Collections.Generic;
using System;
using XMLSystem;

namespace BlockShooterDX.Stage.GameObject
{
    public class Bar : GameObject
    {
        public Bar(StageBase Stage, ContentLoader CL, int DesignHandle, int nLocationX, int nLocationY) : base(Stage, CL, DesignHandle, nLocationX, nLocationY, 100, 20, 200, 20)
        {
        }

        public override bool CalculateNext(EffectiveItemData ItemData, float fCurrentSpeed)  //演算。updateメソッド。
        {
            //低速移動
            float fSpeed;
            // Holding either Shift halves the step from 4 to 2 pixels per call. Opposite arrow
            // keys held together cancel out.
            if (DX.CheckHitKey(DX.KEY_INPUT_RSHIFT) == DX.TRUE || DX.CheckHitKey(DX.KEY_INPUT_LSHIFT) == DX.TRUE)
            {
                fSpeed = 2;
            }
            else
            {
                fSpeed = 4;
            }

            //逆向きアイテムが有効かどうか
            if (!ItemData.IsEffective(ItemType.Opposite))
            {
                if (DX.CheckHitKey(DX.KEY_INPUT_LEFT) == DX.TRUE)
                {
                    this.fLocationX -= fSpeed;    //左向き
                }
                if (DX.CheckHitKey(DX.KEY_INPUT_RIGHT) == DX.TRUE)
                {
                    this.fLocationX += fSpeed;    //右向き
                }
                if (DX.CheckHitKey(DX.KEY_INPUT_UP) == DX.TRUE)
                {
                    this.fLocationY -= fSpeed;    //上向き
                }
                if (DX.CheckHitKey(DX.KEY_INPUT_DOWN) == DX.TRUE)
                {
                    this.fLocationY += fSpeed;    //下向き
                }
            }
            else
            {
                // With the Opposite item, every arrow moves the bar the other way.
                if (DX.CheckHitKey(DX.KEY_INPUT_LEFT) == DX.TRUE)
                {
                    this.fLocationX += fSpeed;    //左向き
                }
                if (DX.CheckHitKey(DX.KEY_INPUT_RIGHT) == DX.TRUE)
                {
                    this.fLocationX -= fSpeed;    //右向き
                }
                if (DX.CheckHitKey(DX.KEY_INPUT_UP) == DX.TRUE)
                {
                    this.fLocationY += fSpeed;    //上向き
                }
                if (DX.CheckHitKey(DX.KEY_INPUT_DOWN) == DX.TRUE)
                {
                    this.fLocationY -= fSpeed;    //下向き
                }
            }


            //移動制限
            if (this.fLocationX < 70)
            {
                // The bar's edges are 50 and 10 from its centre. The limits 70..530 and 30..570
                // therefore keep its edges 20 pixels inside the 600 by 600 field.
                this.fLocationX = 70;
            }
            if (this.fLocationX > 530)
            {
                this.fLocationX = 530;
            }
            if (this.fLocationY < 30)
            {
                this.fLocationY = 30;
            }
            if (this.fLocationY > 570)
            {
                this.fLocationY = 570;
            }

            return true;
        }

        /// <summary>
        /// Returns true when the ball's y is at or above (smaller than) the line through the two
        /// points, measured at the ball's x. The points must differ in x. For (250, 490) and (350,
        /// 510) the slope is 0.2, so at x 300 the line is at y 500.
        /// </summary>
        private bool IsBallAbove(float fPoint1X, float fPoint1Y, float fPoint2X, float fPoint2Y, float fBallPointX, float fBallPointY)
        {
            //fBallPointY <= {(Point1Y - Point2Y) * (BallPointX - Point1X)}/(Point1X - Point2X) + Point1Y
            //この式に、当たり判定用の左上[Point1]→右下[Point2]、ボールの座標[BallPoint]を代入してtrueかfalseで返す
            if (fBallPointY > ((fPoint1Y - fPoint2Y) * (fBallPointX - fPoint1X)) / (fPoint1X - fPoint2X) + fPoint1Y)
            {
                return false;
            }
            return true;
        }

        public bool IsBallInsideArea(Ball ball)   //当たり判定
        {
            if (!this.bExist || !ball.bExist)
            {
                return false;    //どちらかが存在しない場合は当たり判定無し
            }

            // The test uses strict comparisons on the summed half sizes. With a 20 by 20 ball, the
            // centres must be less than 60 apart across and less than 20 apart vertically, so
            // touching edges do not count.
            if (ball.fLocationX > this.fLocationX - this.nSizeX / 2 - ball.nSizeX / 2 &&
                ball.fLocationX < this.fLocationX + this.nSizeX / 2 + ball.nSizeX / 2 &&
                ball.fLocationY > this.fLocationY - this.nSizeY / 2 - ball.nSizeY / 2 &&
                ball.fLocationY < this.fLocationY + this.nSizeY / 2 + ball.nSizeY / 2)
            {
                return true;
            }
            return false;
        }

        public bool CheckBlockHit(IEnumerable<BlockBase> ActiveBlockList)  //大まかにブロックに当たったかを判定。
        {
            bool ExistCheck = false;
            // This first pass only decides whether the bar touches an existing block, meaning
            // centres within 77 across and 17 vertically. It plays the miss sound once.
            foreach(var item in ActiveBlockList)
            {
                if(item.bExist && Math.Abs(this.fLocationX - item.fLocationX) <= 77 && Math.Abs(this.fLocationY - item.fLocationY) <= 17)
                {
                    this.Stage.CL.PlayEffectSound(EffectSoundNames.Miss);
                    ExistCheck = true;
                    break;
                }
            }

            if(!ExistCheck)
            {
                return false;
            }
            // The wider pass removes every existing block whose centre is within 110 across and 50
            // vertically, including blocks the bar is not touching.
            foreach(var item in ActiveBlockList)
            {
                if(item.bExist && Math.Abs(this.fLocationX - item.fLocationX) <= 110 && Math.Abs(this.fLocationY - item.fLocationY) <= 50)
                {
                    //バーが当たった時に、消えるブロックが活性化してた場合;消滅させる。
                    item.DeleteBlockOutside(false);
                }
            }

            // A new ball is created only when the stage has no balls. It starts 20 above the bar
            // centre, heading (0, -1).
            if(this.Stage.GetBallList().Count == 0)
            {
                //ボールが画面上で0個の時に生成。
                this.Stage.CreateBall(new Ball(this.Stage, this.CL, this.DesignHandle, (int)this.fLocationX, (int)this.fLocationY - 20, 0, -1));
            }

            // Returns true for a hit even when no ball is created.
            return true;
        }

        public void Judge(Ball ball)
        {
            //座標格納
            float fPointX = ball.fLocationX;
            float fPointY = ball.fLocationY;
            int nRangeX = ball.nSizeX / 2;
            int nRangeY = ball.nSizeY / 2;
            float fUpLeftX = this.fLocationX - this.nSizeX / 2;
            float fUpLeftY = this.fLocationY - this.nSizeY / 2;
            float fUpRightX = this.fLocationX + this.nSizeX / 2;
            float fUpRightY = this.fLocationY - this.nSizeY / 2;
            float fBottomLeftX = this.fLocationX - this.nSizeX / 2;
            float fBottomLeftY = this.fLocationY + this.nSizeY / 2;
            float fBottomRightX = this.fLocationX + this.nSizeX / 2;
            float fBottomRightY = this.fLocationY + this.nSizeY / 2;

            if (this.IsBallInsideArea(ball))
            {
                this.Stage.CL.PlayEffectSound(EffectSoundNames.BarHit);
                //左上からの攻撃
                if (fPointX <= fUpLeftX && fPointY <= fUpLeftY)
                {
                    // A corner hit moves the ball's centre to about one pixel beyond the corner on
                    // both axes. With the bar at (300, 500) and the ball at (245, 485), x shifts
                    // by -(int)(245 - 240) - 1 = -6 and y by -(int)(485 - 480) - 1 = -6.
                    ball.EditLocation(-(int)(fPointX - (fUpLeftX - nRangeX)) - 1, -(int)(fPointY - (fUpLeftY - nRangeY)) - 1);        //無限に包含することを阻止するためにマイナス1
                    // After any push, the new direction points from the bar's centre through the
                    // ball. The bounce angle therefore depends on where the ball struck, not on
                    // its incoming direction.
                    ball.SetDirection(this.fLocationX, this.fLocationY);
                }
                //右上からの攻撃
                else if (fPointX >= fUpRightX && fPointY <= fUpRightY)
                {
                    ball.EditLocation((int)((fUpRightX + nRangeX) - fPointX) + 1, -(int)(fPointY - (fUpLeftY - nRangeY)) - 1);      //無限に包含することを阻止...
                    ball.SetDirection(this.fLocationX, this.fLocationY);
                }
                //左下からの攻撃
                else if (fPointX <= fBottomLeftX && fPointY >= fBottomLeftY)
                {
                    ball.EditLocation(-(int)(fPointX - (fUpLeftX - nRangeX)) - 1, (int)((fBottomLeftY + nRangeY) - fPointY) + 1);   //無限に包含する...
                    ball.SetDirection(this.fLocationX, this.fLocationY);
                }
                //右下からの攻撃
                else if (fPointX >= fBottomRightX && fPointY >= fBottomRightY)
                {
                    ball.EditLocation((int)((fUpRightX + nRangeX) - fPointX) + 1, (int)((fBottomLeftY + nRangeY) - fPointY) + 1);    //無限に包含する...
                    ball.SetDirection(this.fLocationX, this.fLocationY);
                }
                //線を使った判定
                else
                {
                    //バーの左上から右下の点を使う
                    bool bAboveLeftBottomToRightTop = this.IsBallAbove(fUpLeftX, fUpLeftY, fBottomRightX, fBottomRightY, fPointX, fPointY);
                    //バーの右上から左下の点を使う
                    bool bAboveRightTopToLeftBottom = this.IsBallAbove(fUpRightX, fUpRightY, fBottomLeftX, fBottomLeftY, fPointX, fPointY);

                    if (bAboveLeftBottomToRightTop && bAboveRightTopToLeftBottom)  //上方からの攻撃
                    {
                        // Top and bottom pushes move the ball only vertically; side pushes move it
                        // only horizontally.
                        ball.EditLocation(0, -(int)(fPointY - (fUpLeftY - nRangeY)) - 1);        //無限に包含することを阻止するためにマイナス1
                    }
                    else if (bAboveLeftBottomToRightTop && !bAboveRightTopToLeftBottom)     //右方からの攻撃
                    {
                        ball.EditLocation((int)((fUpRightX + nRangeX) - fPointX) + 1, 0);      //無限に包含することを阻止...
                    }
                    else if (!bAboveLeftBottomToRightTop && bAboveRightTopToLeftBottom)     //左方からの攻撃
                    {
                        ball.EditLocation(-(int)(fPointX - (fUpLeftX - nRangeX)) - 1, 0);      //無限に包含する...
                    }
                    else if (!bAboveLeftBottomToRightTop && !bAboveRightTopToLeftBottom)    //下方からの攻撃
                    {
                        ball.EditLocation(0, (int)((fBottomLeftY + nRangeY) - fPointY) + 1);    //無限に包含する...
                    }
                    ball.SetDirection(this.fLocationX, this.fLocationY);
                }
            }
        }
    }
}
