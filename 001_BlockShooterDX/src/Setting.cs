/*
 * User settings serialized as XML attributes of a Setting element; the constructor supplies the
 * defaults, 70 for both volumes and the Default design, and ContentLoader doubles the volumes.
 */
using System.Xml.Serialization;

namespace BlockShooterDX
{
    /// <summary>
    /// 設定保存ファイルやで～
    /// public共通やで～
    /// </summary>
    [XmlType("Setting")]
    public class Setting
    {
        [XmlAttribute("BGMVolume")]
        public int BGMVolume;
        [XmlAttribute("EffectVolume")]
        public int EffectVolume;
        [XmlAttribute("UserModeDesign")]
        public UserModeDesignSelection UserMode;

        public Setting()
        {
            this.BGMVolume = 70;
            this.EffectVolume = 70;
            this.UserMode = UserModeDesignSelection.Default;
        }
    }
}
