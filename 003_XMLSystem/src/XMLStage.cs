/*
 * Holds a stage layout as an XmlSerializer object model and reads and writes it as an XML file.
 * XMLStage is the root: it holds lists of blocks, actions, action targets and triggers. Action
 * targets and triggers relate those items to one another through string ID attributes such as
 * ActionID, BlockID and TargetActionID. Save writes the whole graph and the static Load builds a
 * new one. The XmlType, XmlAttribute and XmlArrayItem names set the element and attribute names in
 * the file, so renaming one makes existing files unreadable.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

namespace XMLSystem
{
    /// <summary>
    /// XmlSerializer writes enum values by member name, not by number. Renaming a member breaks
    /// stored stages, while reordering members changes nothing in the XML.
    /// </summary>
    public enum BlockType
    {
        SolidBlock,
        DefaultBlock1,
        DefaultBlock2,
        DefaultBlock3,
        DefaultBlock4,
        DefaultBlock5,
        DefaultBlock6,
        DefaultBlock7,
        DefaultBlock8,
        ItemBlock,
        BombBlock,
        SwitchBlock,
        BallBlock1,
        BallBlock2,
        BallBlock3,
        WarpBlock
    }
    /// <summary>
    /// Stored in files as these single-letter names, the same as any other enum here.
    /// </summary>
    public enum TriggerBlockState { B, H, N, O}
    public enum ActionTriggerType { On, Off, Opposite }
    public enum ItemType
    {
        BallSpeedUp,
        BallSpeedDown,
        ScoreUp,
        Opposite,
        DammyBall,
        BallInvisible,
        Shield,
        OneLife,
        HalfLife,
        QuarterLife,
        OneBomb,
        HalfBomb,
        QuarterBomb,
        OneRazor,
        HalfRazor,
        QuarterRazor,
        GameSpeedUp,
        GameSpeedDown
    }

    /// <summary>
    /// The TypeName is the element name each derived action gets inside the Actions list. Only the
    /// derived types listed on XMLStage.Actions can be saved there, so a bare XMLActionBase in that
    /// list makes Serialize throw.
    /// </summary>
    [XmlType(TypeName="ActionBase")]
    public class XMLActionBase
    {
        /// <summary>
        /// Attributes of the base class are written on every derived action element as well.
        /// </summary>
        [XmlAttribute(AttributeName="Default")]
        public Boolean IsDefault { get; set; }
        [XmlAttribute(AttributeName="Unique")]
        public Boolean IsNativeToTheBlock { get; set; }
        [XmlAttribute(AttributeName="Delay")]
        public Int32 nDelay { get; set; }
        [XmlAttribute(AttributeName="ActionID")]
        public String sActionID { get; set; }
    }

    [XmlType(TypeName="CreateBallAction")]
    public class XMLCreateBallAction : XMLActionBase
    {
        [XmlAttribute(AttributeName="Balls")]
        public Int32 nNumberOfBalls { get; set; }
    }

    [XmlType(TypeName="LinearMovementAction")]
    public class XMLLinearMovementAction : XMLActionBase
    {
        [XmlAttribute(AttributeName = "Duration")]
        public Int32 nDuration { get; set; }
        [XmlAttribute(AttributeName = "DirectionX")]
        public Int32 nDirectionX { get; set; }
        [XmlAttribute(AttributeName = "DirectionY")]
        public Int32 nDirectionY { get; set; }
        [XmlAttribute(AttributeName = "Zigzag")]
        public Boolean bZigzag { get; set; }
    }
    /// <summary>
    /// Type and Parameter are attributes on the CreateItemAction element.
    /// </summary>
    [XmlType(TypeName = "CreateItemAction")]
    public class XMLCreateItemAction : XMLActionBase
    {
        [XmlAttribute(AttributeName = "Type")]
        public ItemType Type { get; set; }
        [XmlAttribute(AttributeName = "Parameter")]
        public Int32 nParameter { get; set; }
    }

    [XmlType(TypeName="BombAction")]
    public class XMLBombAction : XMLActionBase
    {
        [XmlAttribute(AttributeName = "Range")]
        public Int32 nRange { get; set; }
    }
    /// <summary>
    /// Has no attributes of its own; only its element name sets it apart from the other actions.
    /// </summary>
    [XmlType(TypeName = "BallWarpAction")]
    public class XMLBallWarpAction : XMLActionBase
    {

    }
    [XmlType(TypeName="RegenerateBlockAction")]
    public class XMLRegenerateBlockAction : XMLActionBase
    {

    }
    [XmlType(TypeName = "DeleteBlockAction")]
    public class XMLDeleteBlockAction : XMLActionBase
    {

    }

    /// <summary>
    /// Its Type attribute uses ActionTriggerType, unlike the ItemType used by CreateItemAction. The
    /// two share an attribute name, but they are told apart by their element names.
    /// </summary>
    [XmlType(TypeName="BlankAction")]
    public class XMLBlankAction : XMLActionBase
    {
        [XmlAttribute(AttributeName="Type")]
        public ActionTriggerType Type { get; set; }
    }

    [XmlType(TypeName="ActionTarget")]
    public class XMLActionTarget
    {
        [XmlAttribute(AttributeName="ActionID")]
        public String sActionID { get; set; }
        [XmlAttribute(AttributeName="BlockID")]
        public String sBlockID { get; set; }
    }

    /// <summary>
    /// Has no XmlType and is not listed on XMLStage.Triggers, so only its two subclasses can appear
    /// in that list.
    /// </summary>
    public class XMLTrigger
    {
        [XmlAttribute(AttributeName="TargetActionID")]
        public String sTargetActionID { get; set; }
    }

    [XmlType(TypeName="BlockTrigger")]
    public class XMLBlockTrigger : XMLTrigger
    {
        [XmlAttribute(AttributeName="TriggerBlockID")]
        public String sTriggerBlockID { get; set; }
        [XmlAttribute(AttributeName="TriggerType")]
        public TriggerBlockState TriggerType { get; set; }
    }

    [XmlType(TypeName="ActionTrigger")]
    public class XMLActionTrigger : XMLTrigger
    {
        [XmlAttribute(AttributeName="TriggerActionID")]
        public String sTriggerActionID { get; set; }
    }

    /// <summary>
    /// X and Y are public fields rather than properties, but XmlSerializer writes both kinds as
    /// attributes.
    /// </summary>
    public class XMLBlock
    {
        [XmlAttribute(AttributeName = "X")]
        public Int32 X;
        [XmlAttribute(AttributeName = "Y")]
        public Int32 Y;
        [XmlAttribute(AttributeName="HP")]
        public Int32 nBlockHP { get; set; }
        [XmlAttribute(AttributeName="Type")]
        public BlockType Type { get; set; }
        /// <summary>
        /// Like every string attribute here, it is left out of the file when null and reads back as
        /// null.
        /// </summary>
        [XmlAttribute(AttributeName="BlockID")]
        public String sBlockID;
    }

    [XmlRoot(ElementName="Stage")]
    public class XMLStage
    {
        [XmlAttribute(AttributeName="Length")]
        public Int32 Length { get; set; }
        /// <summary>
        /// Serialized as a Blocks element with one Block child per entry.
        /// </summary>
        [XmlArrayItemAttribute("Block")]
        public List<XMLBlock> Blocks { get; set; }
        /// <summary>
        /// Has no attribute mapping, so it is written as a child element rather than an attribute.
        /// </summary>
        public String Comment { get; set; }
        /// <summary>
        /// Each listed type is written under its own XmlType element name. On Load, that name picks
        /// which subclass is created.
        /// </summary>
        [XmlArrayItem(Type=typeof(XMLCreateItemAction))]
        [XmlArrayItem(Type = typeof(XMLRegenerateBlockAction))]
        [XmlArrayItem(Type = typeof(XMLLinearMovementAction))]
        [XmlArrayItem(Type = typeof(XMLDeleteBlockAction))]
        [XmlArrayItem(Type = typeof(XMLBlankAction))]
        [XmlArrayItem(Type = typeof(XMLCreateBallAction))]
        [XmlArrayItem(Type = typeof(XMLBallWarpAction))]
        [XmlArrayItem(Type = typeof(XMLBombAction))]
        public List<XMLActionBase> Actions { get; set; }
        [XmlArrayItem("ActionTarget")]
        public List<XMLActionTarget> ActionTargets { get; set; }
        /// <summary>
        /// Trigger subclasses are told apart by their element names, BlockTrigger or ActionTrigger.
        /// </summary>
        [XmlArrayItem(Type=typeof(XMLBlockTrigger))]
        [XmlArrayItem(Type = typeof(XMLActionTrigger))]
        public List<XMLTrigger> Triggers { get; set; }

        /// <summary>
        /// XmlSerializer runs this parameterless constructor during Load. A list section missing
        /// from the file therefore stays empty rather than null.
        /// </summary>
        public XMLStage()
        {
            this.Blocks = new List<XMLBlock>();
            this.Actions = new List<XMLActionBase>();
            this.Triggers = new List<XMLTrigger>();
            this.ActionTargets = new List<XMLActionTarget>();
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file; if Serialize throws, the stream is still
        /// closed, but a partial file may remain.
        /// </summary>
        public void Save(String sFileName)
        {
            XmlSerializer s = new XmlSerializer(typeof(XMLStage));
            using (FileStream fs = new FileStream(sFileName, FileMode.Create))
            {
                s.Serialize(fs, this);
            }
        }

        /// <summary>
        /// Throws if the file is missing or does not match this schema; the file is opened for
        /// reading only, and closed also when Deserialize throws.
        /// </summary>
        public static XMLStage Load(String sFileName)
        {
            // The serializer type must match the one used in Save, or the root element and array
            // items will not map.
            XmlSerializer s = new XmlSerializer(typeof(XMLStage));
            using (FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read))
            {
                return (XMLStage)s.Deserialize(fs);
            }
        }
    }
}
