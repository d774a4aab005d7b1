/*
 * Keeps snapshots of button settings so they can be copied from one settings object and pasted
 * onto another. Each class carries one group of values: colors against a ButtonColorData, and
 * layout, animation, behavior, icon color and shadow values against a GlobalButtonData.
 * CopyFromTarget fills a snapshot from a source and CopyToTarget writes every captured value onto
 * a destination, so a copy and paste is a CopyFromTarget on one object followed by a CopyToTarget
 * on another. The layout snapshot can also be written to and read back from an XML file, and it
 * finds its values by reflection rather than by a fixed list.
 */
using Autodesk.Max;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Octopus
{
    /// <summary>
    /// Snapshot of forty-eight byte channels: twelve color slots, each split into red, green, blue
    /// and alpha, so every channel ranges from 0 to 255 with no further check. A property added
    /// here is not copied automatically; it needs a matching line in both CopyToTarget and
    /// CopyFromTarget.
    /// </summary>
    public class ColorCopyObject: ICopyPaste
    {
        /// <summary>
        /// Background colors come as a top and a bottom slot, and the border slots below follow the
        /// same top and bottom split.
        /// </summary>
        public byte ColorR_BG_Top { get; set; }
        public byte ColorG_BG_Top { get; set; }
        public byte ColorB_BG_Top { get; set; }
        public byte ColorA_BG_Top { get; set; }
		
        public byte ColorR_BG_Bottom { get; set; }
        public byte ColorG_BG_Bottom { get; set; }
        public byte ColorB_BG_Bottom { get; set; }
        public byte ColorA_BG_Bottom { get; set; }
		
        public byte ColorR_Border_Top { get; set; }
        public byte ColorG_Border_Top { get; set; }
        public byte ColorB_Border_Top { get; set; }
        public byte ColorA_Border_Top { get; set; }
		
        public byte ColorR_Border_Bottom { get; set; }
        public byte ColorG_Border_Bottom { get; set; }
        public byte ColorB_Border_Bottom { get; set; }
        public byte ColorA_Border_Bottom { get; set; }
		
        /// <summary>
        /// The highlight slots mirror the four base slots above one for one, with the same names
        /// plus a Highlight suffix.
        /// </summary>
        public byte ColorR_BG_Top_Highlight { get; set; }
        public byte ColorG_BG_Top_Highlight { get; set; }
        public byte ColorB_BG_Top_Highlight { get; set; }
        public byte ColorA_BG_Top_Highlight { get; set; }
		
        public byte ColorR_BG_Bottom_Highlight { get; set; }
        public byte ColorG_BG_Bottom_Highlight { get; set; }
        public byte ColorB_BG_Bottom_Highlight { get; set; }
        public byte ColorA_BG_Bottom_Highlight { get; set; }
		
        public byte ColorR_Border_Top_Highlight { get; set; }
        public byte ColorG_Border_Top_Highlight { get; set; }
        public byte ColorB_Border_Top_Highlight { get; set; }
        public byte ColorA_Border_Top_Highlight { get; set; }
		
        public byte ColorR_Border_Bottom_Highlight { get; set; }
        public byte ColorG_Border_Bottom_Highlight { get; set; }
        public byte ColorB_Border_Bottom_Highlight { get; set; }
        public byte ColorA_Border_Bottom_Highlight { get; set; }
		
        /// <summary>
        /// Text and shadow each have a base and a highlight slot instead of a top and bottom pair.
        /// </summary>
        public byte ColorR_Text_Base { get; set; }
        public byte ColorG_Text_Base { get; set; }
        public byte ColorB_Text_Base { get; set; }
        public byte ColorA_Text_Base { get; set; }
		
        public byte ColorR_Text_Highlight { get; set; }
        public byte ColorG_Text_Highlight { get; set; }
        public byte ColorB_Text_Highlight { get; set; }
        public byte ColorA_Text_Highlight { get; set; }
		
        public byte ColorR_Shadow_Base { get; set; }
        public byte ColorG_Shadow_Base { get; set; }
        public byte ColorB_Shadow_Base { get; set; }
        public byte ColorA_Shadow_Base { get; set; }
		
        public byte ColorR_Shadow_Highlight { get; set; }
        public byte ColorG_Shadow_Highlight { get; set; }
        public byte ColorB_Shadow_Highlight { get; set; }
        public byte ColorA_Shadow_Highlight { get; set; }
		
        /// <summary>
        /// Fixed label for this kind of snapshot; it does not depend on the captured values.
        /// </summary>
        public string CopyPasteName => "Color Copy";
        
        /// <summary>
        /// Overwrites all 48 channels of target with this snapshot, so a paste replaces the
        /// target's colors wholesale rather than merging them. A null target throws on the first
        /// assignment, before any channel changes.
        /// </summary>
        public void CopyToTarget(ButtonColorData target)
        {
            target.ColorR_BG_Top = this.ColorR_BG_Top;
            target.ColorG_BG_Top = this.ColorG_BG_Top;
            target.ColorB_BG_Top = this.ColorB_BG_Top;
            target.ColorA_BG_Top = this.ColorA_BG_Top;
            			   						 
            target.ColorR_BG_Bottom = this.ColorR_BG_Bottom;
            target.ColorG_BG_Bottom = this.ColorG_BG_Bottom;
            target.ColorB_BG_Bottom = this.ColorB_BG_Bottom;
            target.ColorA_BG_Bottom = this.ColorA_BG_Bottom;
            			   						 
            target.ColorR_Border_Top = this.ColorR_Border_Top;
            target.ColorG_Border_Top = this.ColorG_Border_Top;
            target.ColorB_Border_Top = this.ColorB_Border_Top;
            target.ColorA_Border_Top = this.ColorA_Border_Top;
            			   						 
            target.ColorR_Border_Bottom = this.ColorR_Border_Bottom;
            target.ColorG_Border_Bottom = this.ColorG_Border_Bottom;
            target.ColorB_Border_Bottom = this.ColorB_Border_Bottom;
            target.ColorA_Border_Bottom = this.ColorA_Border_Bottom;
            			   						 
            // The highlight channels are copied as well, so a paste also replaces how the target
            // looks when highlighted.
            target.ColorR_BG_Top_Highlight = this.ColorR_BG_Top_Highlight;
            target.ColorG_BG_Top_Highlight = this.ColorG_BG_Top_Highlight;
            target.ColorB_BG_Top_Highlight = this.ColorB_BG_Top_Highlight;
            target.ColorA_BG_Top_Highlight = this.ColorA_BG_Top_Highlight;
            			   						 
            target.ColorR_BG_Bottom_Highlight = this.ColorR_BG_Bottom_Highlight;
            target.ColorG_BG_Bottom_Highlight = this.ColorG_BG_Bottom_Highlight;
            target.ColorB_BG_Bottom_Highlight = this.ColorB_BG_Bottom_Highlight;
            target.ColorA_BG_Bottom_Highlight = this.ColorA_BG_Bottom_Highlight;
            			   						 
            target.ColorR_Border_Top_Highlight = this.ColorR_Border_Top_Highlight;
            target.ColorG_Border_Top_Highlight = this.ColorG_Border_Top_Highlight;
            target.ColorB_Border_Top_Highlight = this.ColorB_Border_Top_Highlight;
            target.ColorA_Border_Top_Highlight = this.ColorA_Border_Top_Highlight;
            			   						 
            target.ColorR_Border_Bottom_Highlight = this.ColorR_Border_Bottom_Highlight;
            target.ColorG_Border_Bottom_Highlight = this.ColorG_Border_Bottom_Highlight;
            target.ColorB_Border_Bottom_Highlight = this.ColorB_Border_Bottom_Highlight;
            target.ColorA_Border_Bottom_Highlight = this.ColorA_Border_Bottom_Highlight;
            			   						 
            // Text and shadow channels come last; the order of assignments has no effect, since
            // each one writes a separate property.
            target.ColorR_Text_Base = this.ColorR_Text_Base;
            target.ColorG_Text_Base = this.ColorG_Text_Base;
            target.ColorB_Text_Base = this.ColorB_Text_Base;
            target.ColorA_Text_Base = this.ColorA_Text_Base;
            			   						 
            target.ColorR_Text_Highlight = this.ColorR_Text_Highlight;
            target.ColorG_Text_Highlight = this.ColorG_Text_Highlight;
            target.ColorB_Text_Highlight = this.ColorB_Text_Highlight;
            target.ColorA_Text_Highlight = this.ColorA_Text_Highlight;
            			   						 
            target.ColorR_Shadow_Base = this.ColorR_Shadow_Base;
            target.ColorG_Shadow_Base = this.ColorG_Shadow_Base;
            target.ColorB_Shadow_Base = this.ColorB_Shadow_Base;
            target.ColorA_Shadow_Base = this.ColorA_Shadow_Base;
            			   						 
            target.ColorR_Shadow_Highlight = this.ColorR_Shadow_Highlight;
            target.ColorG_Shadow_Highlight = this.ColorG_Shadow_Highlight;
            target.ColorB_Shadow_Highlight = this.ColorB_Shadow_Highlight;
            target.ColorA_Shadow_Highlight = this.ColorA_Shadow_Highlight;
        }
        /// <summary>
        /// The reverse of CopyToTarget: it reads all 48 channels from target, replacing whatever
        /// this snapshot held before. Calling it on one ButtonColorData and then CopyToTarget on
        /// another copies colors between them; calling CopyToTarget on the same object restores its
        /// earlier colors.
        /// </summary>
        public void CopyFromTarget(ButtonColorData target)
        {
            this.ColorR_BG_Top = target.ColorR_BG_Top;
            this.ColorG_BG_Top = target.ColorG_BG_Top;
            this.ColorB_BG_Top = target.ColorB_BG_Top;
            this.ColorA_BG_Top = target.ColorA_BG_Top;
            			
            this.ColorR_BG_Bottom = target.ColorR_BG_Bottom;
            this.ColorG_BG_Bottom = target.ColorG_BG_Bottom;
            this.ColorB_BG_Bottom = target.ColorB_BG_Bottom;
            this.ColorA_BG_Bottom = target.ColorA_BG_Bottom;
            			
            this.ColorR_Border_Top = target.ColorR_Border_Top;
            this.ColorG_Border_Top = target.ColorG_Border_Top;
            this.ColorB_Border_Top = target.ColorB_Border_Top;
            this.ColorA_Border_Top = target.ColorA_Border_Top;
            			
            this.ColorR_Border_Bottom = target.ColorR_Border_Bottom;
            this.ColorG_Border_Bottom = target.ColorG_Border_Bottom;
            this.ColorB_Border_Bottom = target.ColorB_Border_Bottom;
            this.ColorA_Border_Bottom = target.ColorA_Border_Bottom;
            			
            this.ColorR_BG_Top_Highlight = target.ColorR_BG_Top_Highlight;
            this.ColorG_BG_Top_Highlight = target.ColorG_BG_Top_Highlight;
            this.ColorB_BG_Top_Highlight = target.ColorB_BG_Top_Highlight;
            this.ColorA_BG_Top_Highlight = target.ColorA_BG_Top_Highlight;
            			
            this.ColorR_BG_Bottom_Highlight = target.ColorR_BG_Bottom_Highlight;
            this.ColorG_BG_Bottom_Highlight = target.ColorG_BG_Bottom_Highlight;
            this.ColorB_BG_Bottom_Highlight = target.ColorB_BG_Bottom_Highlight;
            this.ColorA_BG_Bottom_Highlight = target.ColorA_BG_Bottom_Highlight;
            			
            this.ColorR_Border_Top_Highlight = target.ColorR_Border_Top_Highlight;
            this.ColorG_Border_Top_Highlight = target.ColorG_Border_Top_Highlight;
            this.ColorB_Border_Top_Highlight = target.ColorB_Border_Top_Highlight;
            this.ColorA_Border_Top_Highlight = target.ColorA_Border_Top_Highlight;
            			
            this.ColorR_Border_Bottom_Highlight = target.ColorR_Border_Bottom_Highlight;
            this.ColorG_Border_Bottom_Highlight = target.ColorG_Border_Bottom_Highlight;
            this.ColorB_Border_Bottom_Highlight = target.ColorB_Border_Bottom_Highlight;
            this.ColorA_Border_Bottom_Highlight = target.ColorA_Border_Bottom_Highlight;
            			
            this.ColorR_Text_Base = target.ColorR_Text_Base;
            this.ColorG_Text_Base = target.ColorG_Text_Base;
            this.ColorB_Text_Base = target.ColorB_Text_Base;
            this.ColorA_Text_Base = target.ColorA_Text_Base;
            			
            this.ColorR_Text_Highlight = target.ColorR_Text_Highlight;
            this.ColorG_Text_Highlight = target.ColorG_Text_Highlight;
            this.ColorB_Text_Highlight = target.ColorB_Text_Highlight;
            this.ColorA_Text_Highlight = target.ColorA_Text_Highlight;
            			
            this.ColorR_Shadow_Base = target.ColorR_Shadow_Base;
            this.ColorG_Shadow_Base = target.ColorG_Shadow_Base;
            this.ColorB_Shadow_Base = target.ColorB_Shadow_Base;
            this.ColorA_Shadow_Base = target.ColorA_Shadow_Base;
            			
            this.ColorR_Shadow_Highlight = target.ColorR_Shadow_Highlight;
            this.ColorG_Shadow_Highlight = target.ColorG_Shadow_Highlight;
            this.ColorB_Shadow_Highlight = target.ColorB_Shadow_Highlight;
            this.ColorA_Shadow_Highlight = target.ColorA_Shadow_Highlight;
        }
    }

    /// <summary>
    /// Snapshot of the fourteen double layout values of a GlobalButtonData; unlike the other
    /// snapshots it can also go to and from a file through Save and Load.
    /// </summary>
    public class LayoutCopyObject: ICopyPaste
    {
        public double ButtonHeight { get; set; }
        public double ButtonHPosMod { get; set; }
        public double ButtonRadiusMod { get; set; }
        public double ButtonRoundness { get; set; }
        public double ButtonBorderThickness { get; set; }
        public double ButtonTextSize { get; set; }
        public double ButtonVPosMod { get; set; }
        public double ButtonWidth { get; set; }
        public double ButtonXOrigin { get; set; }
        public double ButtonXPosMod { get; set; }
        public double ButtonYOrigin { get; set; }
        public double ButtonYPosMod { get; set; }
        public double IconSize { get; set; }
        public double CRMod { get; set; }
		
        public string CopyPasteName => "Layout Copy";
		
        /// <summary>
        /// Writes all fourteen layout values onto target and leaves its animation, behavior, icon
        /// color and shadow values alone, so each snapshot type pastes only its own group.
        /// </summary>
        public void CopyToTarget(GlobalButtonData target)
        {
            target.ButtonHeight = this.ButtonHeight;
            target.ButtonHPosMod = this.ButtonHPosMod;
            target.ButtonRadiusMod = this.ButtonRadiusMod;
            target.ButtonRoundness = this.ButtonRoundness;
            target.ButtonBorderThickness = this.ButtonBorderThickness;
            target.ButtonTextSize = this.ButtonTextSize;
            target.ButtonVPosMod = this.ButtonVPosMod;
            target.ButtonWidth = this.ButtonWidth;
            target.ButtonXOrigin = this.ButtonXOrigin;
            target.ButtonXPosMod = this.ButtonXPosMod;
            target.ButtonYOrigin = this.ButtonYOrigin;
            target.ButtonYPosMod = this.ButtonYPosMod;
            target.IconSize = this.IconSize;
            target.CRMod = this.CRMod;
        }
        /// <summary>
        /// Captures the same fourteen values from target. Save and Load go through LayoutValues
        /// rather than this list, so a new double property reaches the file on its own but still
        /// has to be added here and in CopyToTarget by hand.
        /// </summary>
        public void CopyFromTarget(GlobalButtonData target)
        {
            this.ButtonHeight = target.ButtonHeight;
            this.ButtonHPosMod = target.ButtonHPosMod;
            this.ButtonRadiusMod = target.ButtonRadiusMod;
            this.ButtonRoundness = target.ButtonRoundness;
            this.ButtonBorderThickness = target.ButtonBorderThickness;
            this.ButtonTextSize = target.ButtonTextSize;
            this.ButtonVPosMod = target.ButtonVPosMod;
            this.ButtonWidth = target.ButtonWidth;
            this.ButtonXOrigin = target.ButtonXOrigin;
            this.ButtonXPosMod = target.ButtonXPosMod;
            this.ButtonYOrigin = target.ButtonYOrigin;
            this.ButtonYPosMod = target.ButtonYPosMod;
            this.IconSize = target.IconSize;
            this.CRMod = target.CRMod;
        }

        /// <summary>
        /// The values a .layout file holds: every double above.
        /// </summary>
        private static readonly PropertyInfo[] LayoutValues = typeof(LayoutCopyObject).GetProperties().Where(p => p.PropertyType == typeof(double)).ToArray();

        /// <summary>
        /// Writes a .layout file: a DisplayTemplate root with one attribute per value.
        /// </summary>
        public void Save(string path)
        {
            // Attribute names are the property names, so ButtonWidth is stored in an attribute
            // named ButtonWidth; Load looks values up by these names, which makes the order of
            // attributes in the file irrelevant.
            XElement root = new XElement("DisplayTemplate");
            // LayoutValues keeps only double properties, so CopyPasteName, a string, never reaches
            // the file.
            foreach (PropertyInfo property in LayoutValues)
            {
                // GetValue returns the value boxed, hence the cast back to double; formatting goes
                // through Common.CI rather than the current thread culture, so the written text
                // does not follow the user's regional settings.
                root.Add(new XAttribute(property.Name, ((double)property.GetValue(this)).ToString(Common.CI)));
            }
            // XDocument.Save creates the file or replaces an existing one at path; an invalid or
            // unwritable path throws.
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Reads a .layout file back; a value it lacks reads as 0.
        /// </summary>
        public static LayoutCopyObject Load(string path)
        {
            // XDocument.Load throws if the file is missing or is not well-formed XML; the root
            // element's name is not checked, so any root with matching attributes loads.
            XElement root = XDocument.Load(path).Root;
            // Starts from a fresh object, then every double property in LayoutValues is
            // overwritten from the file.
            LayoutCopyObject layout = new LayoutCopyObject();
            foreach (PropertyInfo property in LayoutValues)
            {
                // Only names from LayoutValues are looked up, so attributes in the file with no
                // matching property are ignored.
                property.SetValue(layout, Xml.GetDValue(root, property.Name));
            }
            // The result is not tied to any button; pass it to CopyToTarget to apply the loaded
            // layout.
            return layout;
        }
    }

    /// <summary>
    /// Snapshot of the animation settings: three integer fade lengths and six on/off switches.
    /// </summary>
    public class AnimationCopyObject: ICopyPaste
    {
        public int FadeInLength { get; set; }
        public int FadeOutLength { get; set; }
        public int HighlightFadeLength { get; set; }
        public bool BackgroundAnimations { get; set; }
        public bool BorderAnimations { get; set; }
        public bool ShadowAnimations { get; set; }
        public bool TextAnimations { get; set; }
        public bool FadeAnimations { get; set; }
        public bool TrackLine { get; set; }
		
        public string CopyPasteName => "Animation Copy";
		
        /// <summary>
        /// Writes all nine values onto target, TrackLine included, and leaves its layout, behavior,
        /// icon color and shadow values unchanged.
        /// </summary>
        public void CopyToTarget(GlobalButtonData target)
        {
            target.FadeInLength = this.FadeInLength;
            target.FadeOutLength = this.FadeOutLength;
            target.HighlightFadeLength = this.HighlightFadeLength;
            target.BackgroundAnimations = this.BackgroundAnimations;
            target.BorderAnimations = this.BorderAnimations;
            target.ShadowAnimations = this.ShadowAnimations;
            target.TextAnimations = this.TextAnimations;
            target.FadeAnimations = this.FadeAnimations;
			target.TrackLine = this.TrackLine;
        }
        /// <summary>
        /// Captures the same nine values from target; a property added to this class needs a line
        /// here and in CopyToTarget to survive a copy and paste.
        /// </summary>
        public void CopyFromTarget(GlobalButtonData target)
        {
            this.FadeInLength = target.FadeInLength;
            this.FadeOutLength = target.FadeOutLength;
            this.HighlightFadeLength = target.HighlightFadeLength;
            this.BackgroundAnimations = target.BackgroundAnimations;
            this.BorderAnimations = target.BorderAnimations; 
            this.ShadowAnimations = target.ShadowAnimations;
            this.TextAnimations = target.TextAnimations;
            this.FadeAnimations = target.FadeAnimations;
			this.TrackLine = target.TrackLine;
        }
    }

    /// <summary>
    /// Snapshot of seven behavior settings: five switches and two integer delays.
    /// </summary>
    public class BehaviorCopyObject: ICopyPaste
    {
        public bool OnHold { get; set; }
        public bool FlashActive { get; set; }
        public int FlashDelay { get; set; }
        public int SpinnerDelay { get; set; }
        public bool KeepFlashDefault { get; set; }
        public bool HotZones { get; set; }
        public bool CloseOnCommit { get; set; }
		
        public string CopyPasteName => "Behavior Copy";
		
        /// <summary>
        /// Replaces the target's seven behavior values with the captured ones, whatever they were
        /// before.
        /// </summary>
        public void CopyToTarget(GlobalButtonData target)
        {
            target.OnHold = this.OnHold;
            target.FlashActive = this.FlashActive;
            target.FlashDelay = this.FlashDelay;
            target.SpinnerDelay = this.SpinnerDelay;
            target.KeepFlashDefault = this.KeepFlashDefault;
            target.HotZones = this.HotZones;
            target.CloseOnCommit = this.CloseOnCommit;
        }
        /// <summary>
        /// Reads the same seven values from target into this snapshot, replacing the previous
        /// capture.
        /// </summary>
        public void CopyFromTarget(GlobalButtonData target)
        {
            this.OnHold = target.OnHold;
            this.FlashActive = target.FlashActive;
            this.FlashDelay = target.FlashDelay;
            this.SpinnerDelay = target.SpinnerDelay;
            this.KeepFlashDefault = target.KeepFlashDefault;
            this.HotZones = target.HotZones;
            this.CloseOnCommit = target.CloseOnCommit;
        }
    }
    /// <summary>
    /// Snapshot of the two icon color adjustments; the property names match the GlobalButtonData
    /// members they copy, spelling included.
    /// </summary>
    public class IconColorCopyObject: ICopyPaste
    {
        public double HueShift { get; set; }
        public double SaturationMultiplyer { get; set; }
		
        public string CopyPasteName => "Icon Color Copy";

        /// <summary>
        /// Only these two values change on target; every other setting stays as it was.
        /// </summary>
        public void CopyToTarget(GlobalButtonData target)
        {
            target.HueShift = this.HueShift;
            target.SaturationMultiplyer = this.SaturationMultiplyer;
        }
        /// <summary>
        /// Captures both values from target, replacing anything copied earlier.
        /// </summary>
        public void CopyFromTarget(GlobalButtonData target)
        {
            this.HueShift = target.HueShift;
            this.SaturationMultiplyer = target.SaturationMultiplyer;
        }
    }

    /// <summary>
    /// Snapshot of the shadow settings: an on/off switch, depth, opacity and radius in base and
    /// highlighted forms, and one direction shared by both.
    /// </summary>
    public class ShadowCopyObject: ICopyPaste
    {
        public bool Shadows { get; set; }
        public double ShadowDepth { get; set; }
        public double ShadowOpacity { get; set; }
        public double ShadowRadius { get; set; }
        public double ShadowDepthHighlighted { get; set; }
        public double ShadowOpacityHighlighted { get; set; }
        public double ShadowRadiusHighlighted { get; set; }
        public double ShadowDirection { get; set; }
		
        public string CopyPasteName => "Shadow Copy";
		
        /// <summary>
        /// Writes all eight values, the Shadows switch included, so a source with shadows off turns
        /// them off on the target as well.
        /// </summary>
        public void CopyToTarget(GlobalButtonData target)
        {
            target.Shadows = this.Shadows;
            target.ShadowDepth = this.ShadowDepth;
            target.ShadowOpacity = this.ShadowOpacity;
            target.ShadowRadius = this.ShadowRadius;
            target.ShadowDepthHighlighted = this.ShadowDepthHighlighted;
            target.ShadowOpacityHighlighted = this.ShadowOpacityHighlighted;
            target.ShadowRadiusHighlighted = this.ShadowRadiusHighlighted;
            target.ShadowDirection = this.ShadowDirection;
        }
        /// <summary>
        /// Captures the same eight values from target, replacing the previous capture.
        /// </summary>
        public void CopyFromTarget(GlobalButtonData target)
        {
            this.Shadows = target.Shadows;
            this.ShadowDepth = target.ShadowDepth;
            this.ShadowOpacity = target.ShadowOpacity;
            this.ShadowRadius = target.ShadowRadius;
            this.ShadowDepthHighlighted = target.ShadowDepthHighlighted;
            this.ShadowOpacityHighlighted = target.ShadowOpacityHighlighted;
            this.ShadowRadiusHighlighted = target.ShadowRadiusHighlighted;
            this.ShadowDirection = target.ShadowDirection;
        }
    }
}
