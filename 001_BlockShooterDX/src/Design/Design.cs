/*
 * Three concrete designs, each picking a frame texture, a background and a sidebar from the
 * ContentLoader. Antique and Modern differ only in their frame image and flowing tile, while the
 * simple-picture design takes any background handle from its caller and uses the default frame.
 * Each sidebar receives the chosen background's image, which it measures to decide whether that
 * background flows.
 */
using DxLibDLL;

namespace BlockShooterDX.Design
{
    public class AntiqueDesign : DesignBase
    {
        public AntiqueDesign(ContentLoader CL)
            : base(CL)
        {
            this.GameDesignHandle = CL.AntiqueGameDesignHandle;
            this.Background = new Background.FlowBackground(CL, CL.AntiqueFlowBackgroundImageHandle);
            this.SideBar = new BlockShooterDX.Design.SideBar.DefaultSideBar(this.GameDesignHandle, this.Background.BGImage);
        }
    }

    public class ModernDesign : DesignBase
    {
        public ModernDesign(ContentLoader CL)
            : base(CL)
        {
            this.GameDesignHandle = CL.DefaultGameDesignHandle;
            this.Background = new Background.FlowBackground(CL, CL.DefaultFlowBackgroundImageHandle);
            this.SideBar = new BlockShooterDX.Design.SideBar.DefaultSideBar(this.GameDesignHandle, this.Background.BGImage);
        }
    }

    public class SimplePictureDesign : DesignBase
    {
        public SimplePictureDesign(ContentLoader CL, int BackgroundImageHandle)
            : base(CL)
        {
            // The background is built before the sidebar, because the sidebar reads
            // this.Background.BGImage.
            this.Background = new Background.BGSimplePicture(CL,BackgroundImageHandle);
            this.GameDesignHandle = CL.DefaultGameDesignHandle;
            this.SideBar = new BlockShooterDX.Design.SideBar.DefaultSideBar(this.GameDesignHandle, this.Background.BGImage);
        }
    }
}
