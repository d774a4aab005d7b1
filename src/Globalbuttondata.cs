/*
 * Holds the shared appearance, layout, shadow, animation and behaviour settings for a ring of
 * eight action buttons and an exit button, and applies some of them directly to those controls.
 * Each setter stores its value and goes through NotifyPropertyChanged. Setters for size, origin
 * and the position modifiers also call RecalcPosition to re-place the buttons on their Canvas,
 * while ShadowRadius, ShadowOpacity, ShadowDepth and Shadows also call UpdateShadow. Both methods
 * work on whatever actionButtons and exitBtn hold when they run. The CopyToTarget methods copy all
 * the settings, or one themed group, onto another object.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Octopus
{
	public class GlobalButtonData : ICopyPaste, INotifyPropertyChanged
	{
        /// <summary>
        /// Starts at 1 and is not copied by CopyToTarget, so a target keeps its own Version.
        /// </summary>
        private int _Version = 1;

        public int Version
        {
            get { return _Version; }
			set {
                _Version = value;
                NotifyPropertyChanged("Version");
            }
		}

        /// <summary>
        /// Setting actionButtons or exitBtn raises no notification and neither repositions nor
        /// restyles the buttons; call RecalcPosition and UpdateShadow afterwards so they reflect
        /// the current settings.
        /// </summary>
        private Array _actionButtons;
        private exitButton _exitBtn;

		public Array actionButtons
		{
			get { return _actionButtons; }
			set { _actionButtons = value; }
		}

		public exitButton exitBtn
		{
			get { return _exitBtn; }
			set { _exitBtn = value; }
		}

		private double _HueShift ;
		private double _SaturationMultiplyer  = 1.0 ;
		private double _ButtonRoundness ;
		private double _ButtonBorderThickness  = 1.0 ;
		/// <summary>
		/// With these defaults buttons are 160 by 24, and with ButtonRadiusMod 140 and CRMod 0,
		/// RecalcPosition starts fully on its Xcirc/Ycirc layout.
		/// </summary>
		private double _ButtonWidth  = 160.0 ;
		private double _ButtonHeight  = 24.0 ;
		/// <summary>
		/// The position modifiers here and the origins further down are public fields; writing a
		/// field directly skips RecalcPosition and PropertyChanged, so only the property setters
		/// keep the layout and listeners current.
		/// </summary>
		public double _ButtonHPosMod;
		public double _ButtonVPosMod;
		public double _ButtonXPosMod  = 0.75;
		public double _ButtonYPosMod  = 2.0;
		public double _ButtonRadiusMod  = 140.0;
		private double _CRMod ;
		private double _ButtonTextSize  = 12.0 ;
		private double _IconSize  = 16.0;

		public double HueShift
		{
			get { return _HueShift; }
			set { _HueShift = value;
				NotifyPropertyChanged("HueShift"); }
		}

		public double SaturationMultiplyer
		{
			get { return _SaturationMultiplyer; }
			set { _SaturationMultiplyer = value;
				NotifyPropertyChanged("SaturationMultiplyer"); }
		}

		public double ButtonRoundness
		{
			get { return _ButtonRoundness; }
			set { _ButtonRoundness = value;
				NotifyPropertyChanged("ButtonRoundness"); }
		}

		public double ButtonBorderThickness
		{
			get { return _ButtonBorderThickness; }
			set { _ButtonBorderThickness = value;
				NotifyPropertyChanged("ButtonBorderThickness"); }
		}

		/// <summary>
		/// Width and height also set RecalcPosition's half-size offset, so a resize keeps each
		/// button centred on its computed point.
		/// </summary>
		public double ButtonWidth
		{
			get { return _ButtonWidth; }
			set { _ButtonWidth = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonWidth"); }
		}

		public double ButtonHeight
		{
			get { return _ButtonHeight; }
			set { _ButtonHeight = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonHeight"); }
		}

		/// <summary>
		/// RecalcPosition subtracts this from the radius only for buttons 0 and 4; ButtonVPosMod
		/// does the same for buttons 2 and 6.
		/// </summary>
		public double ButtonHPosMod
		{
			get { return _ButtonHPosMod; }
			set { _ButtonHPosMod = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonHPosMod"); }
		}

		public double ButtonVPosMod
		{
			get { return _ButtonVPosMod; }
			set { _ButtonVPosMod = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonVPosMod"); }
		}

		/// <summary>
		/// RecalcPosition divides each horizontal offset by this, so larger values pull the buttons
		/// toward the origin and zero gives infinite or NaN positions; ButtonYPosMod does the same
		/// vertically.
		/// </summary>
		public double ButtonXPosMod
		{
			get { return _ButtonXPosMod; }
			set { _ButtonXPosMod = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonXPosMod"); }
		}

		public double ButtonYPosMod
		{
			get { return _ButtonYPosMod; }
			set { _ButtonYPosMod = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonYPosMod"); }
		}

		public double ButtonRadiusMod
		{
			get { return _ButtonRadiusMod; }
			set { _ButtonRadiusMod = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonRadiusMod"); }
		}

		/// <summary>
		/// Blend factor in RecalcPosition: 1 uses the X/Y points and 0 the Xcirc/Ycirc points,
		/// values between mix them linearly, and values outside 0 to 1 extrapolate past either
		/// shape.
		/// </summary>
		public double CRMod
		{
			get { return _CRMod; }
			set { _CRMod = value;
				RecalcPosition();
				NotifyPropertyChanged("CRMod"); }
		}


		public double ButtonTextSize
		{
			get { return _ButtonTextSize; }
			set { _ButtonTextSize = value;
				NotifyPropertyChanged("ButtonTextSize"); }
		}

		public double IconSize
		{
			get { return _IconSize; }
			set { _IconSize = value;
				NotifyPropertyChanged("IconSize"); }
		}

		/// <summary>
		/// UpdateShadow applies only ShadowRadius, ShadowOpacity and ShadowDepth; the Highlighted
		/// values and ShadowDirection are just stored, notified and copied here.
		/// </summary>
		private double _ShadowRadius  = 5.0;
		private double _ShadowOpacity  = 0.33;
		private double _ShadowDepth  = 2.0;
		private double _ShadowRadiusHighlighted  = 5.0;
		private double _ShadowOpacityHighlighted  = 0.5;
		private double _ShadowDepthHighlighted  = 10.0;
		private double _ShadowDirection  = 315;

		/// <summary>
		/// Notifies before calling UpdateShadow, so handlers run while the buttons still show the
		/// previous shadow.
		/// </summary>
		public double ShadowRadius
		{
			get { return _ShadowRadius; }
			set
			{
				_ShadowRadius = value;
				NotifyPropertyChanged("ShadowRadius");
				UpdateShadow();
			}
		}

		public double ShadowOpacity
		{
			get { return _ShadowOpacity; }
			set
			{
				_ShadowOpacity = value;
				NotifyPropertyChanged("ShadowOpacity");
				UpdateShadow();
			}
		}

		public double ShadowDepth
		{
			get { return _ShadowDepth; }
			set
			{
				_ShadowDepth = value;
				NotifyPropertyChanged("ShadowDepth");
				UpdateShadow();
			}
		}

		public double ShadowRadiusHighlighted
		{
			get { return _ShadowRadiusHighlighted; }
			set { _ShadowRadiusHighlighted = value;
				NotifyPropertyChanged("ShadowRadiusHighlighted"); }
		}

		public double ShadowOpacityHighlighted
		{
			get { return _ShadowOpacityHighlighted; }
			set { _ShadowOpacityHighlighted = value;
				NotifyPropertyChanged("ShadowOpacityHighlighted"); }
		}

		public double ShadowDepthHighlighted
		{
			get { return _ShadowDepthHighlighted; }
			set { _ShadowDepthHighlighted = value;
				NotifyPropertyChanged("ShadowDepthHighlighted"); }
		}

		public double ShadowDirection
		{
			get { return _ShadowDirection; }
			set { _ShadowDirection = value;
				NotifyPropertyChanged("ShadowDirection"); }
		}

		/// <summary>
		/// The point RecalcPosition arranges the ring around, in the Canvas coordinates of the
		/// buttons.
		/// </summary>
		public double _ButtonXOrigin;
		public double _ButtonYOrigin;

		public double ButtonXOrigin
		{
			get { return _ButtonXOrigin; }
			set { _ButtonXOrigin = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonXOrigin"); }
		}

		public double ButtonYOrigin
		{
			get { return _ButtonYOrigin; }
			set { _ButtonYOrigin = value;
				RecalcPosition();
				NotifyPropertyChanged("ButtonYOrigin"); }
		}

		////////////////////////////////////////////////////////
		/////////////////////Behaviour 
		////////////////////////////////////////////////////////

		public int _FadeInLength  = 200;
		/// <summary>
		/// Fade, spinner and highlight lengths are plain ints; nothing here checks their range, and
		/// they are only stored, notified and copied.
		/// </summary>
		public int _FadeOutLength  = 200;
		public int _SpinnerDelay  = 50;
		private int _HighlightFadeLength = 100;
		public bool _OnHold;
		public bool _HotZones;
		public bool _CloseOnCommit;
		public bool _TrackLine = true;

		public int FadeInLength
		{
			get { return _FadeInLength; }
			set { _FadeInLength = value;
				NotifyPropertyChanged("FadeInLength"); }
		}

		public int FadeOutLength
		{
			get { return _FadeOutLength; }
			set { _FadeOutLength = value;
				NotifyPropertyChanged("FadeOutLength"); }
		}

		public int SpinnerDelay
		{
			get { return _SpinnerDelay; }
			set { _SpinnerDelay = value;
				NotifyPropertyChanged("SpinnerDelay"); }
		}

		public int HighlightFadeLength
		{
			get { return _HighlightFadeLength; }
			set { _HighlightFadeLength = value;
				NotifyPropertyChanged("HighlightFadeLength"); }
		}

		public bool TrackLine
		{
			get { return _TrackLine; }
			set
			{
				_TrackLine = value;
				NotifyPropertyChanged("TrackLine");
			}
		}

		/// <summary>
		/// Places the first eight entries of actionButtons at 45-degree steps around
		/// (ButtonXOrigin, ButtonYOrigin), with id 0 on the +X axis and, since Canvas Y grows
		/// downward, id 2 below the origin. It has no effect when actionButtons is null, but
		/// otherwise needs at least eight entries, each an actionButton, because it reads indexes 0
		/// to 7 and casts each one. exitBtn is not moved.
		/// </summary>
		public void RecalcPosition()
		{
			if (actionButtons != null)
			{
				for (int id = 0; id < 8; id++)
				{
					double angle = id;

					double sinAngle = Math.Sin(Common.degToRad(angle * 45));
					double cosAngle = Math.Cos(Common.degToRad(angle * 45));

					// These represent half of lengths of the axes
					double a = 4;
					double b = 4;

					// With a = b = 4, aa and bb are 16: on the axes the X factor is sqrt(17 / 17)
					// = 1, and at 45 degrees it is sqrt(17 / 9) * 0.7071, about 0.97, so the
					// diagonal buttons sit out near the corners of a square.
					double aa = Math.Pow(a, 2);
					double bb = Math.Pow(b, 2);

					double radiusMod = ButtonRadiusMod;
					// Buttons 0 and 4 lie on the horizontal axis and take ButtonHPosMod off the
					// radius, while 2 and 6 lie on the vertical axis and take ButtonVPosMod; the
					// four diagonals keep the full ButtonRadiusMod.
					switch (id)
					{
						case 0:
							radiusMod = ButtonRadiusMod - ButtonHPosMod;
							break;

						case 4:
							radiusMod = ButtonRadiusMod - ButtonHPosMod;
							break;

						case 2:
							radiusMod = ButtonRadiusMod - ButtonVPosMod;
							break;

						case 6:
							radiusMod = ButtonRadiusMod - ButtonVPosMod;
							break;
					}

					// Half the width and height are subtracted because Canvas.SetLeft and SetTop
					// place the top-left corner. With the defaults and id 0, radiusMod is 140, X =
					// ButtonXOrigin + 140 / 0.75 - 80, about ButtonXOrigin + 106.7, and Y =
					// ButtonYOrigin - 12.
					double X = ButtonXOrigin + radiusMod * Math.Sqrt((1 + aa) / (1 + aa * Math.Pow(cosAngle, 2))) * cosAngle / ButtonXPosMod - (ButtonWidth / 2);
					double Y = ButtonYOrigin + radiusMod * Math.Sqrt((1 + bb) / (1 + bb * Math.Pow(sinAngle, 2))) * sinAngle / ButtonYPosMod - (ButtonHeight / 2);

					// Math.Sqrt of the squared cosine is its absolute value, so these use
					// cos·|cos| and sin·|sin|, whose sizes add to 1; before the XPosMod and
					// YPosMod scaling the points therefore lie on a diamond. At id 1 with defaults
					// the offsets are 140 * 0.5 / 0.75, about 93.3, across and 140 * 0.5 / 2 = 35
					// down, against about 181.4 and 68 for X and Y.
					double Xcirc = ButtonXOrigin + radiusMod * Math.Sqrt(Math.Pow(cosAngle, 2)) * cosAngle / ButtonXPosMod - (ButtonWidth / 2);
					double Ycirc = ButtonYOrigin + radiusMod * Math.Sqrt(Math.Pow(sinAngle, 2)) * sinAngle / ButtonYPosMod - (ButtonHeight / 2);

					// A linear blend from X toward Xcirc by (1 - CRMod): with the default CRMod 0,
					// the button at id 1 lands at the diamond offset of about 93.3 before
					// subtracting half the width, and with CRMod 1 at about 181.4.
					double interpolatedX = X + (1 - CRMod) * (Xcirc - X);
					double interpolatedY = Y + (1 - CRMod) * (Ycirc - Y);

					actionButton ab = (actionButton)actionButtons.GetValue(id);
					Canvas.SetLeft(ab, interpolatedX);
					Canvas.SetTop(ab, interpolatedY);
					Panel.SetZIndex(ab, 1);
				}
			}
		}

		public bool OnHold
		{
			get { return _OnHold; }
			set { _OnHold = value;
				NotifyPropertyChanged("OnHold"); }
		}

		public bool HotZones
		{
			get { return _HotZones; }
			set { _HotZones = value;
				NotifyPropertyChanged("HotZones"); }
		}

		public bool CloseOnCommit
		{
			get { return _CloseOnCommit; }
			set { _CloseOnCommit = value;
				NotifyPropertyChanged("CloseOnCommit"); }
		}

		private string _OctopusFriendTop  = "";
		private string _OctopusFriendBottom  = "";
		private bool _OctopusFriendActive ;
		private int _CurrentTopOctopusFriend_Index ;
		private int _CurrentBottomOctopusFriend_Index ;

		private object _CurrentTopOctopusFriend_Item ;
		private object _CurrentBottomOctopusFriend_Item;

		public string OctopusFriendTop
		{
			get { return _OctopusFriendTop; }
			set { _OctopusFriendTop = value;
				NotifyPropertyChanged("OctopusFriendTop"); }
		}

		public string OctopusFriendBottom
		{
			get { return _OctopusFriendBottom; }
			set { _OctopusFriendBottom = value;
				NotifyPropertyChanged("OctopusFriendBottom"); }
		}

		public bool OctopusFriendActive
		{
			get { return _OctopusFriendActive; }
			set { _OctopusFriendActive = value;
				NotifyPropertyChanged("OctopusFriendActive"); }
		}

		public int CurrentTopOctopusFriend_Index
		{
			get { return _CurrentTopOctopusFriend_Index; }
			set {
				_CurrentTopOctopusFriend_Index = value;
				NotifyPropertyChanged("CurrentTopOctopusFriend_Index");
			}
		}

		public int CurrentBottomOctopusFriend_Index
		{
			get { return _CurrentBottomOctopusFriend_Index; }
			set
			{
				_CurrentBottomOctopusFriend_Index = value;
				NotifyPropertyChanged("CurrentBottomOctopusFriend_Index");
			}
		}

		public object CurrentTopOctopusFriend_Item
		{
			get { return _CurrentTopOctopusFriend_Item; }
			set
			{
				_CurrentTopOctopusFriend_Item = value;
				NotifyPropertyChanged("CurrentTopOctopusFriend_Item");
			}
		}

		public object CurrentBottomOctopusFriend_Item
		{
			get { return _CurrentBottomOctopusFriend_Item; }
			set
			{
				_CurrentBottomOctopusFriend_Item = value;
				NotifyPropertyChanged("CurrentBottomOctopusFriend_Item");
			}
		}

		//Flash Structure

		private bool _FlashActive ;
		private int _FlashDelay  = 100;
		private bool _KeepFlashDefault ;
		private int _DefaultFlashButton ;
		private int _DefaultFlashAction ;

	

		public bool FlashActive
		{
			get { return _FlashActive; }
			set { _FlashActive = value;
				NotifyPropertyChanged("FlashActive"); }
		}

        public int FlashDelay
        {
            get { return _FlashDelay; }
            set
            {
                _FlashDelay = value;
                NotifyPropertyChanged("FlashDelay");
            }
        }

		public bool KeepFlashDefault
		{
			get { return _KeepFlashDefault; }
			set { _KeepFlashDefault = value;
				NotifyPropertyChanged("KeepFlashDefault"); }
		}

		public int DefaultFlashButton
		{
			get { return _DefaultFlashButton; }
			set
			{
				_DefaultFlashButton = value;
				NotifyPropertyChanged("DefaultFlashButton");
			}
		}

		public int DefaultFlashAction
		{
			get { return _DefaultFlashAction; }
			set
			{
				_DefaultFlashAction = value;
				NotifyPropertyChanged("DefaultFlashAction");
			}
		}



		////////////////////////////////////////////////////////
		/////////////////////Optimization 
		////////////////////////////////////////////////////////

		private bool _BackgroundAnimations  = true;

		/// <summary>
		/// Of the animation toggles, only BackgroundAnimations and FadeAnimations start true.
		/// </summary>
		public bool BackgroundAnimations
		{
			get { return _BackgroundAnimations; }
			set {
				_BackgroundAnimations = value;
				NotifyPropertyChanged("BackgroundAnimations");
			}
		}

		private bool _BorderAnimations ;
		private bool _ShadowAnimations ;
		private bool _TextAnimations ;
		private bool _FadeAnimations  = true;

		private bool _Shadows ;

		public bool BorderAnimations
		{
			get { return _BorderAnimations; }
			set { _BorderAnimations = value;
				NotifyPropertyChanged("BorderAnimations"); }
		}

		public bool ShadowAnimations
		{
			get { return _ShadowAnimations; }
			set { _ShadowAnimations = value;
				NotifyPropertyChanged("ShadowAnimations"); }
		}

		public bool TextAnimations
		{
			get { return _TextAnimations; }
			set { _TextAnimations = value;
				NotifyPropertyChanged("TextAnimations"); }
		}

		public bool FadeAnimations
		{
			get { return _FadeAnimations; }
			set { _FadeAnimations = value;
				NotifyPropertyChanged("FadeAnimations"); }
		}

		/// <summary>
		/// Shadows starts false, so until it is turned on, UpdateShadow gives every button it
		/// reaches a shadow opacity of 0.
		/// </summary>
		public bool Shadows
		{
			get { return _Shadows; }
			set { _Shadows = value;
				NotifyPropertyChanged("Shadows");
				UpdateShadow(); }
		}

		/// <summary>
		/// Pushes the base shadow values to every non-null entry of actionButtons (the whole array,
		/// not just the eight RecalcPosition uses) and to exitBtn when it is set. With Shadows off,
		/// only the opacity is forced to 0; depth and radius still follow the settings, so turning
		/// Shadows back on just restores ShadowOpacity.
		/// </summary>
		public void UpdateShadow()
        {
            if (actionButtons != null)
            {
                for (int i = 0; i < actionButtons.Length; i++)
                {
                    if (actionButtons.GetValue(i) != null)
                    {
                        actionButton AB = actionButtons.GetValue(i) as actionButton;
                        if (Shadows)
                            AB.ShadowOpacity = ShadowOpacity;
                        else
                            AB.ShadowOpacity = 0;

                        AB.ShadowDepth = ShadowDepth;
                        AB.ShadowRadius = ShadowRadius;
                    }
                }
            }

            if (exitBtn != null)
            {
                if (Shadows)
                    exitBtn.ShadowOpacity = ShadowOpacity;
                else
                    exitBtn.ShadowOpacity = 0;

                exitBtn.ShadowDepth = ShadowDepth;
                exitBtn.ShadowRadius = ShadowRadius;
            }
        }

        

        public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing, not even the Common.DataChanged update, when no handler is attached;
		/// otherwise it raises PropertyChanged and, while Common.DataCheckActive is true, sets
		/// Common.DataChanged. The flag is only ever set to true here, never cleared.
		/// </summary>
		void NotifyPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				if (Common.DataCheckActive == true)
				{
					Common.DataChanged = true;
				}
			}
		}

		/// <summary>
		/// Built from the two icon colour values: with the defaults HueShift 0 and
		/// SaturationMultiplyer 1 it reads 0 | 1, and the numbers follow the current culture's
		/// formatting.
		/// </summary>
		public string CopyPasteName
		{
			get
			{
				return HueShift + " | " + SaturationMultiplyer;
			}
			
		}

		///////////////////////////////////////////////////////////////////////
		///////////////////////////////////////////////////////////////////////
		//COPYPASTE / COPYUNIQUE
		///////////////////////////////////////////////////////////////////////
		///////////////////////////////////////////////////////////////////////

		public void CopyToTargetLayout(LayoutCopyObject target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
		{
			// Only the layout group is copied; unlike CopyToTarget, this leaves the target's
			// shadows, timings and flags untouched.
			target.ButtonHeight = ButtonHeight;
			target.ButtonHPosMod = ButtonHPosMod;
			target.ButtonRadiusMod = ButtonRadiusMod;
			target.ButtonRoundness = ButtonRoundness;
			target.ButtonBorderThickness = ButtonBorderThickness;
			target.ButtonTextSize = ButtonTextSize;
			target.ButtonVPosMod = ButtonVPosMod;
			target.ButtonWidth = ButtonWidth;
			target.ButtonXOrigin = ButtonXOrigin;
			target.ButtonXPosMod = ButtonXPosMod;
			target.ButtonYOrigin = ButtonYOrigin;
			target.ButtonYPosMod = ButtonYPosMod;
			target.IconSize = IconSize;
			target.CRMod = CRMod;
		}

		public void CopyToTargetAnimation(AnimationCopyObject target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
		{
			target.FadeInLength = FadeInLength;
			target.FadeOutLength = FadeOutLength;
			target.HighlightFadeLength = HighlightFadeLength;
			target.BackgroundAnimations = BackgroundAnimations;
			target.BorderAnimations = BorderAnimations;
			target.ShadowAnimations = ShadowAnimations;
			target.TextAnimations = TextAnimations;
			target.FadeAnimations = FadeAnimations;
			target.TrackLine = TrackLine;
		}

		/// <summary>
		/// CloseOnCommit, DefaultFlashButton and DefaultFlashAction are not in this group; only
		/// CopyToTarget carries them.
		/// </summary>
		public void CopyToTargetBehavior(BehaviorCopyObject target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
		{
			target.OnHold = OnHold;
			target.FlashActive = FlashActive;
			target.FlashDelay = FlashDelay;
			target.KeepFlashDefault = KeepFlashDefault;
			target.SpinnerDelay = SpinnerDelay;
			target.HotZones = HotZones;
		}

		public void CopyToTargetIcon(IconColorCopyObject target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
		{
			target.HueShift = HueShift;
			target.SaturationMultiplyer = SaturationMultiplyer;
		}

		public void CopyToTargetShadow(ShadowCopyObject target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
		{
			target.Shadows = Shadows;
			target.ShadowDepth = ShadowDepth;
			target.ShadowOpacity = ShadowOpacity;
			target.ShadowRadius = ShadowRadius;
			target.ShadowDepthHighlighted = ShadowDepthHighlighted;
			target.ShadowOpacityHighlighted = ShadowOpacityHighlighted;
			target.ShadowRadiusHighlighted = ShadowRadiusHighlighted;
			target.ShadowDirection = ShadowDirection;
		}

		/// <summary>
		/// Copies every setting except Version, actionButtons and exitBtn through the target's
		/// setters, so the target raises PropertyChanged for each and re-runs RecalcPosition after
		/// every layout value. CRMod is the last of those, so its call gives the final positions.
		/// </summary>
		public void CopyToTarget(GlobalButtonData target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
		{
			target.ButtonHeight = ButtonHeight;
			target.ButtonHPosMod = ButtonHPosMod;
			target.ButtonRadiusMod = ButtonRadiusMod;
			target.ButtonRoundness = ButtonRoundness;
			target.ButtonBorderThickness = ButtonBorderThickness;
			target.ButtonTextSize = ButtonTextSize;
			target.ButtonVPosMod = ButtonVPosMod;
			target.ButtonWidth = ButtonWidth;
			target.ButtonXOrigin = ButtonXOrigin;
			target.ButtonXPosMod = ButtonXPosMod;
			target.ButtonYOrigin = ButtonYOrigin;
			target.ButtonYPosMod = ButtonYPosMod;
			target.CRMod = CRMod;
			target.FadeInLength = FadeInLength;
			target.FadeOutLength = FadeOutLength;
			target.FlashActive = FlashActive;
			target.FlashDelay = FlashDelay;
			target.KeepFlashDefault = KeepFlashDefault;
			target.HueShift = HueShift;
			target.IconSize = IconSize;
			target.OctopusFriendActive = OctopusFriendActive;
			target.OctopusFriendBottom = OctopusFriendBottom;
			target.OctopusFriendTop = OctopusFriendTop;
			target.OnHold = OnHold;
			target.HotZones = HotZones;
			target.CloseOnCommit = CloseOnCommit;
			target.SaturationMultiplyer = SaturationMultiplyer;
			target.SpinnerDelay = SpinnerDelay;
			target.TrackLine = TrackLine;
			target.HighlightFadeLength = HighlightFadeLength;
			target.DefaultFlashButton = DefaultFlashButton;
			target.DefaultFlashAction = DefaultFlashAction;

			target.ShadowDepth = ShadowDepth;
			target.ShadowOpacity = ShadowOpacity;
			target.ShadowRadius = ShadowRadius;
			target.ShadowDepthHighlighted = ShadowDepthHighlighted;
			target.ShadowOpacityHighlighted = ShadowOpacityHighlighted;
			target.ShadowRadiusHighlighted = ShadowRadiusHighlighted;
			target.ShadowDirection = ShadowDirection;

			target.BackgroundAnimations = BackgroundAnimations;
			target.BorderAnimations = BorderAnimations;
			target.ShadowAnimations = ShadowAnimations;
			target.TextAnimations = TextAnimations;
			target.FadeAnimations = FadeAnimations;

			// Set after the shadow values, so its UpdateShadow call applies the complete copied
			// set; the earlier calls from ShadowDepth, ShadowOpacity and ShadowRadius still used
			// the target's old Shadows flag.
			target.Shadows = Shadows;

			target.CurrentBottomOctopusFriend_Index = CurrentBottomOctopusFriend_Index;
			target.CurrentTopOctopusFriend_Index = CurrentTopOctopusFriend_Index;

			// DeepCopy hands the target the same item objects, not clones; any other type leaves
			// the target's items as they were while still copying the indexes.
			if (copyPasteType == CopyPasteType.DeepCopy)
            {
				target.CurrentBottomOctopusFriend_Item = CurrentBottomOctopusFriend_Item;
				target.CurrentTopOctopusFriend_Item = CurrentTopOctopusFriend_Item;
            }
		}



	}
}
