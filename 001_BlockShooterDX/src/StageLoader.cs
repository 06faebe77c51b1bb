/*
 * Loads a stage file on a background task. Until the task assigns Disp, CalculateNext and DrawNext
 * call CL.NL; after that they forward to the created NormalStage. If the file cannot be read or
 * the stage cannot be built, bError is set and CalculateNext returns false.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using XMLSystem;
using BlockShooterDX.Design;

namespace BlockShooterDX
{
    internal class StageLoader : DisplayBase
    {
        private ContentLoader CL;
        private string sFileName;
        private bool bError;

        public StageLoader(ContentLoader CL, string sFileName) : base()
        {
            this.CL = CL;
            this.sFileName = sFileName;
            // The task starts at once, so CalculateNext can run before loading ends. Disp stays
            // null until the stage is fully constructed.
            System.Threading.Tasks.Task.Factory.StartNew(() => this.CreateStage2());
        }

        private XMLStage LoadXML()
        {
            try
            {
                XmlSerializer Serializer = new XmlSerializer(typeof(XMLStage));
                // The stream is closed also when Deserialize throws.
                using (FileStream StageFile = new FileStream(sFileName, FileMode.Open))
                {
                    // DTD processing is prohibited and no resolver is set. A file containing a
                    // DOCTYPE therefore throws, and LoadXML returns null as it does for any read
                    // or parse failure.
                    XmlReader StageReader = XmlReader.Create(StageFile, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
                    XMLStage LoadedStage = (XMLStage)Serializer.Deserialize(StageReader);
                    return LoadedStage;
                }
            }
            catch
            {
                return null;
            }
        }

        private void CreateStage2()
        {
            XMLStage LoadedStage = this.LoadXML();

            if (LoadedStage != null)
            {
                try
                {
                    // The design setting also picks the music: the default design uses UserBGM1
                    // with ModernDesign, and any other setting uses UserBGM2 with AntiqueDesign.
                    if (this.CL.UserModeDesign == UserModeDesignSelection.Default)
                    {
                        this.CL.SetBGM(BGMNames.UserBGM1);
                        Disp = new BlockShooterDX.Stage.NormalStage(CL, LoadedStage, new ModernDesign(this.CL));
                    }
                    else
                    {
                        this.CL.SetBGM(BGMNames.UserBGM2);
                        Disp = new BlockShooterDX.Stage.NormalStage(CL, LoadedStage, new AntiqueDesign(this.CL));
                    }
                }
                catch
                {
                    bError = true;
                }
            }
            else
            {
                bError = true;
            }
        }

        public override bool CalculateNext()
        {
            // A null Disp with no error means loading is still running.
            if (Disp == null)
            {
                if (this.bError)
                {
                    return false;
                }

                this.CL.NL.CalculateNext();
                return true;
            }
            else
            {
                return this.Disp.CalculateNext();
            }
        }

        public override void DrawNext()
        {
            if (Disp == null)
            {
                this.CL.NL.DrawNext();
            }
            else
            {
                this.Disp.DrawNext();
            }
        }

        public override void Dispose()
        {
            if (Disp != null)
            {
                this.Disp.Dispose();
            }
        }
    }
}
