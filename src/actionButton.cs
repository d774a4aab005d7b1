/*
 * Drives a WPF action button whose look lives in dependency properties for blur, button opacity,
 * two text opacities, gradient, border and text colors, and a drop shadow. The constructor gathers
 * the local, global, color and action data into one ButtonDataContext, makes it the DataContext,
 * seeds the gradient colors and hooks visibility and mouse events. Visibility changes run FadeIn
 * or FadeOut, and mouse enter and leave run the highlight fades unless HotZones is set. Each
 * animation takes its timings and switches from the GlobalButtonData in DataContext, and its
 * Completed handler writes the target back as a local value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Octopus;

public partial class actionButton : ContentControl, INotifyPropertyChanged
{
    /// <summary>
    /// Reachable only through btnDatLocal.buttonActionData, which the constructor links; no member
    /// here reads this field after that.
    /// </summary>
    private ButtonActionData btnActData = new ButtonActionData();

    /// <summary>
    /// Backs ButtonText and SpinnerButtonText, which read the field on every access, so replacing
    /// it through BtnDatLocal redirects both properties to the new object.
    /// </summary>
    private LocalButtonData btnDatLocal = new LocalButtonData();

    /// <summary>
    /// The mouse handlers read global data through btnDatContext, while the fade methods read it
    /// through DataContext; the two agree only while DataContext is still btnDatContext.
    /// </summary>
    private GlobalButtonData btnDatGlobal = new GlobalButtonData();

    /// <summary>
    /// Holds separate R, G, B and A values for base and highlighted states; the constructor, FadeIn
    /// and both mouse fades build Color values from it.
    /// </summary>
    private ButtonColorData btnColorData = new ButtonColorData();

    /// <summary>
    /// The single object assigned to DataContext. Its three data fields must mirror the private
    /// fields above, which the constructor and the internal setters keep in step.
    /// </summary>
    private ButtonDataContext btnDatContext = new ButtonDataContext();

    /// <summary>
    /// Starts at 7.5, the value FadeOut blurs to and FadeIn blurs from, so a new button stays
    /// blurred until FadeIn ends or the zero-length path in ActionButton_IsVisibleChanged clears
    /// it.
    /// </summary>
    public static readonly DependencyProperty BlurEffectProperty = DependencyProperty.Register("BlurEffect", typeof(double), typeof(actionButton), new PropertyMetadata(7.5));

    /// <summary>
    /// Registered without a change callback, so setting it triggers nothing here; FadeIn and
    /// FadeMouseLeave read it to choose highlighted or base bottom colors.
    /// </summary>
    public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(actionButton), new PropertyMetadata(false));

    /// <summary>
    /// Starts at 0 while DefaultTextOpacity starts at 1, so the default text is the one shown
    /// first; FadeToSpinner and FadeToDefault swap the two.
    /// </summary>
    public static readonly DependencyProperty SpinnerTextOpacityProperty = DependencyProperty.Register("SpinnerTextOpacity", typeof(double), typeof(actionButton), new PropertyMetadata(0.0));

    public static readonly DependencyProperty DefaultTextOpacityProperty = DependencyProperty.Register("DefaultTextOpacity", typeof(double), typeof(actionButton), new PropertyMetadata(1.0));

    public static readonly DependencyProperty DefaultTextColorProperty = DependencyProperty.Register("DefaultTextColor", typeof(Color), typeof(actionButton), new PropertyMetadata(Colors.LightGray));

    /// <summary>
    /// Starts at 0, and FadeIn is the only method here that raises it to 1.
    /// </summary>
    public static readonly DependencyProperty ButtonOpacityProperty = DependencyProperty.Register("ButtonOpacity", typeof(double), typeof(actionButton), new PropertyMetadata(0.0));

    /// <summary>
    /// The four gradient color properties have no default metadata, so they would hold a
    /// transparent default(Color) until the constructor seeds them.
    /// </summary>
    public static readonly DependencyProperty TopColorProperty = DependencyProperty.Register("TopColor", typeof(Color), typeof(actionButton));

    public static readonly DependencyProperty BottomColorProperty = DependencyProperty.Register("BottomColor", typeof(Color), typeof(actionButton));

    public static readonly DependencyProperty TopBorderColorProperty = DependencyProperty.Register("TopBorderColor", typeof(Color), typeof(actionButton));

    public static readonly DependencyProperty BottomBorderColorProperty = DependencyProperty.Register("BottomBorderColor", typeof(Color), typeof(actionButton));

    /// <summary>
    /// The shadow starts black with depth 0, opacity 0.33 and radius 20. The first hover animates
    /// from these values, while FadeMouseLeave returns to the GlobalButtonData values instead of
    /// these defaults.
    /// </summary>
    public static readonly DependencyProperty ShadowColorProperty = DependencyProperty.Register("ShadowColor", typeof(Color), typeof(actionButton), new PropertyMetadata(Colors.Black));

    public static readonly DependencyProperty ShadowDepthProperty = DependencyProperty.Register("ShadowDepth", typeof(double), typeof(actionButton), new PropertyMetadata(0.0));

    public static readonly DependencyProperty ShadowOpacityProperty = DependencyProperty.Register("ShadowOpacity", typeof(double), typeof(actionButton), new PropertyMetadata(0.33));

    public static readonly DependencyProperty ShadowRadiusProperty = DependencyProperty.Register("ShadowRadius", typeof(double), typeof(actionButton), new PropertyMetadata(20.0));

    /// <summary>
    /// Each CLR wrapper below only forwards to GetValue or SetValue. Bindings and animations write
    /// the dependency property directly, so logic added to one of these setters would not run for
    /// them.
    /// </summary>
    public Color ShadowColor
    {
        get
        {
            return (Color)GetValue(ShadowColorProperty);
        }
        set
        {
            SetValue(ShadowColorProperty, value);
        }
    }

    public double ShadowDepth
    {
        get
        {
            return (double)GetValue(ShadowDepthProperty);
        }
        set
        {
            SetValue(ShadowDepthProperty, value);
        }
    }

    public double ShadowOpacity
    {
        get
        {
            return (double)GetValue(ShadowOpacityProperty);
        }
        set
        {
            SetValue(ShadowOpacityProperty, value);
        }
    }

    public double ShadowRadius
    {
        get
        {
            return (double)GetValue(ShadowRadiusProperty);
        }
        set
        {
            SetValue(ShadowRadiusProperty, value);
        }
    }

    public double BlurEffect
    {
        get
        {
            return (double)GetValue(BlurEffectProperty);
        }
        set
        {
            SetValue(BlurEffectProperty, value);
        }
    }

    public double DefaultTextOpacity
    {
        get
        {
            return (double)GetValue(DefaultTextOpacityProperty);
        }
        set
        {
            SetValue(DefaultTextOpacityProperty, value);
        }
    }

    public double SpinnerTextOpacity
    {
        get
        {
            return (double)GetValue(SpinnerTextOpacityProperty);
        }
        set
        {
            SetValue(SpinnerTextOpacityProperty, value);
        }
    }

    public bool IsChecked
    {
        get
        {
            return (bool)GetValue(IsCheckedProperty);
        }
        set
        {
            SetValue(IsCheckedProperty, value);
        }
    }

    public Color DefaultTextColor
    {
        get
        {
            return (Color)GetValue(DefaultTextColorProperty);
        }
        set
        {
            SetValue(DefaultTextColorProperty, value);
        }
    }

    public double ButtonOpacity
    {
        get
        {
            return (double)GetValue(ButtonOpacityProperty);
        }
        set
        {
            SetValue(ButtonOpacityProperty, value);
        }
    }

    public Color TopColor
    {
        get
        {
            return (Color)GetValue(TopColorProperty);
        }
        set
        {
            SetValue(TopColorProperty, value);
        }
    }

    public Color BottomColor
    {
        get
        {
            return (Color)GetValue(BottomColorProperty);
        }
        set
        {
            SetValue(BottomColorProperty, value);
        }
    }

    public Color TopBorderColor
    {
        get
        {
            return (Color)GetValue(TopBorderColorProperty);
        }
        set
        {
            SetValue(TopBorderColorProperty, value);
        }
    }

    public Color BottomBorderColor
    {
        get
        {
            return (Color)GetValue(BottomBorderColorProperty);
        }
        set
        {
            SetValue(BottomBorderColorProperty, value);
        }
    }

    /// <summary>
    /// A plain CLR property stored on btnDatLocal, not a dependency property, so it cannot be a
    /// binding target and this control raises no change notification when it is set.
    /// </summary>
    public string ButtonText
    {
        get
        {
            return btnDatLocal.ButtonText;
        }
        set
        {
            btnDatLocal.ButtonText = value;
        }
    }

    /// <summary>
    /// Stored beside ButtonText on btnDatLocal, with the same lack of notification from this
    /// control.
    /// </summary>
    public string SpinnerButtonText
    {
        get
        {
            return btnDatLocal.SpinnerButtonText;
        }
        set
        {
            btnDatLocal.SpinnerButtonText = value;
        }
    }

    /// <summary>
    /// Swapping the color data does not rebuild the current color properties; they keep their
    /// values until FadeIn rebuilds the bottom pair or a mouse fade rebuilds all of them.
    /// </summary>
    internal ButtonColorData BtnColorData
    {
        get
        {
            return btnColorData;
        }
        set
        {
            btnColorData = value;
            // Required because FadeIn and the mouse fades read colors through DataContext, not
            // through the field.
            btnDatContext.buttonColorData = value;
            // The name raised is the field name btnColorData, so listeners must match that string.
            NotifyPropertyChanged("btnColorData");
        }
    }

    /// <summary>
    /// Running animations keep their old durations, but every method reads timings and switches at
    /// call time, so a new object takes effect on the next event or call.
    /// </summary>
    internal GlobalButtonData BtnDatGlobal
    {
        get
        {
            return btnDatGlobal;
        }
        set
        {
            btnDatGlobal = value;
            // The HotZones check in the mouse handlers goes through btnDatContext, so this line is
            // what makes a new object change hover behavior.
            btnDatContext.globalButtonData = value;
            NotifyPropertyChanged("btnDatGlobal");
        }
    }

    /// <summary>
    /// The replacement is not linked to btnActData here, so it keeps whatever buttonActionData it
    /// already holds.
    /// </summary>
    internal LocalButtonData BtnDatLocal
    {
        get
        {
            return btnDatLocal;
        }
        set
        {
            btnDatLocal = value;
            btnDatContext.localButtonData = value;
            NotifyPropertyChanged("btnDatLocal");
        }
    }

    /// <summary>
    /// Optional and may be null; only FadeIn reads it, to drop the flash delay when its
    /// callerOctopus is set.
    /// </summary>
    private octopus OwnerOctopus;

    /// <summary>
    /// Step order matters: the context's fields are filled before DataContext is assigned, and
    /// DataContext and the event handlers are in place before InitializeComponent, so whatever that
    /// call loads already sees the populated ButtonDataContext.
    /// </summary>
    public actionButton(octopus owner = null)
    {
        OwnerOctopus = owner;
        // Linked before the context takes btnDatLocal, so btnDatContext.localButtonData carries
        // the same action data.
        btnDatLocal.buttonActionData = btnActData;
        btnDatContext.localButtonData = btnDatLocal;
        btnDatContext.globalButtonData = btnDatGlobal;
        btnDatContext.buttonColorData = btnColorData;
        // Seeded from the base channels, which is also what FadeMouseLeave restores for an
        // unchecked button.
        TopColor = new Color
        {
            R = btnColorData.ColorR_BG_Top,
            G = btnColorData.ColorG_BG_Top,
            B = btnColorData.ColorB_BG_Top,
            A = btnColorData.ColorA_BG_Top
        };
        BottomColor = new Color
        {
            R = btnColorData.ColorR_BG_Bottom,
            G = btnColorData.ColorG_BG_Bottom,
            B = btnColorData.ColorB_BG_Bottom,
            A = btnColorData.ColorA_BG_Bottom
        };
        TopBorderColor = new Color
        {
            R = btnColorData.ColorR_Border_Top,
            G = btnColorData.ColorG_Border_Top,
            B = btnColorData.ColorB_Border_Top,
            A = btnColorData.ColorA_Border_Top
        };
        BottomBorderColor = new Color
        {
            R = btnColorData.ColorR_Border_Bottom,
            G = btnColorData.ColorG_Border_Bottom,
            B = btnColorData.ColorB_Border_Bottom,
            A = btnColorData.ColorA_Border_Bottom
        };
        DataContext = btnDatContext;
        IsVisibleChanged += ActionButton_IsVisibleChanged;
        MouseEnter += ActionButton_MouseEnter;
        MouseLeave += ActionButton_MouseLeave;
        InitializeComponent();
    }

    /// <summary>
    /// With HotZones set the hover highlight is skipped completely, so the colors stay wherever the
    /// last fade left them.
    /// </summary>
    private void ActionButton_MouseEnter(object sender, MouseEventArgs e)
    {
        if (!btnDatContext.globalButtonData.HotZones)
        {
            FadeMouseEnter();
        }
    }

    /// <summary>
    /// Mirrors the enter handler, so with HotZones off each enter is paired with a leave that
    /// restores the base look.
    /// </summary>
    private void ActionButton_MouseLeave(object sender, MouseEventArgs e)
    {
        if (!btnDatContext.globalButtonData.HotZones)
        {
            FadeMouseLeave();
        }
    }

    /// <summary>
    /// e.NewValue carries the new IsVisible. FadeInLength gates both directions: above zero,
    /// showing runs FadeIn and hiding runs FadeOut; at zero or below no fade runs, BlurEffect is
    /// cleared and ButtonOpacity keeps its value. Example: FadeInLength 150 with IsVisible turning
    /// false runs FadeOut whatever FadeOutLength is.
    /// </summary>
    private void ActionButton_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // The cast requires DataContext to still be a ButtonDataContext; any other object there
        // makes this cast, and the matching casts in the fade methods, throw InvalidCastException.
        if (((ButtonDataContext)DataContext).globalButtonData.FadeInLength > 0)
        {
            if ((bool)e.NewValue)
            {
                FadeIn();
            }
            else
            {
                FadeOut();
            }
        }
        else
        {
            BlurEffect = 0.0;
        }
    }

    /// <summary>
    /// Fades the element's own Opacity to 0 over FadeOutLength ms without touching Visibility, so
    /// the button keeps its layout slot. No From is set, so the fade starts from the current,
    /// possibly mid-animation, opacity; a length of 0 applies it at once.
    /// </summary>
    public void Hide()
    {
        int fadeOutLength = ((ButtonDataContext)DataContext).globalButtonData.FadeOutLength;
        DoubleAnimation animation = new DoubleAnimation
        {
            To = 0.0,
            BeginTime = TimeSpan.FromMilliseconds(0.0),
            Duration = TimeSpan.FromMilliseconds(fadeOutLength),
            FillBehavior = FillBehavior.HoldEnd
        };
        // HoldEnd already keeps 0 after the fade; storing 0 locally as well keeps Opacity at 0 if
        // the animation is later removed.
        animation.Completed += delegate
        {
            Opacity = 0.0;
        };
        BeginAnimation(OpacityProperty, animation);
    }

    /// <summary>
    /// Visibility is set first because an element that is not Visible renders no fade. That change
    /// can also raise IsVisibleChanged and so start FadeIn. Opacity then rises to 1 over
    /// FadeInLength ms from its current value, so calling this during Hide reverses from the partly
    /// faded opacity.
    /// </summary>
    public void UnHide()
    {
        Visibility = Visibility.Visible;
        int fadeInLength = ((ButtonDataContext)DataContext).globalButtonData.FadeInLength;
        DoubleAnimation animation = new DoubleAnimation
        {
            To = 1.0,
            BeginTime = TimeSpan.FromSeconds(0.0),
            Duration = TimeSpan.FromMilliseconds(fadeInLength),
            FillBehavior = FillBehavior.HoldEnd
        };
        animation.Completed += delegate
        {
            Opacity = 1.0;
        };
        BeginAnimation(OpacityProperty, animation);
    }

    /// <summary>
    /// Lands on blur 7.5 and ButtonOpacity 0. With FadeAnimations on, both values change through 1
    /// ms animations on one storyboard; with it off they are set directly, so the result is almost
    /// instant either way.
    /// </summary>
    public void FadeOut()
    {
        Storyboard storyboard = new Storyboard();
        // Caps this storyboard's frame rate at Common.DesiredFrameRate; every storyboard fade here
        // does the same, while Hide and UnHide animate without a cap.
        Timeline.SetDesiredFrameRate(storyboard, Common.DesiredFrameRate);
        GlobalButtonData gbd = ((ButtonDataContext)DataContext).globalButtonData;
        _ = ((ButtonDataContext)DataContext).globalButtonData.FadeOutLength;
        if (gbd.FadeAnimations)
        {
            // Both From values are explicit, so an already faded button briefly starts from sharp
            // and opaque again before settling.
            DoubleAnimation blurAnimation = new DoubleAnimation
            {
                From = 0.0,
                To = 7.5,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(1.0),
                FillBehavior = FillBehavior.HoldEnd
            };
            DoubleAnimation opacityAnimation = new DoubleAnimation
            {
                From = 1.0,
                To = 0.0,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(1.0),
                FillBehavior = FillBehavior.HoldEnd
            };
            // Storing the final values locally, on top of HoldEnd, keeps them if the storyboard's
            // clocks are later removed.
            blurAnimation.Completed += delegate
            {
                BlurEffect = 7.5;
            };
            opacityAnimation.Completed += delegate
            {
                ButtonOpacity = 0.0;
            };
            Storyboard.SetTargetProperty(blurAnimation, new PropertyPath(BlurEffectProperty));
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(ButtonOpacityProperty));
            storyboard.Children.Add(blurAnimation);
            storyboard.Children.Add(opacityAnimation);
        }
        else
        {
            BlurEffect = 7.5;
            ButtonOpacity = 0.0;
        }
        // With Shadows off, ShadowOpacity is forced to 0; with Shadows on, the shadow is left as
        // it is.
        if (!gbd.Shadows)
        {
            ShadowOpacity = 0.0;
        }
        // BeginStoryboard applies the storyboard to this control, so each PropertyPath resolves to
        // one of its own dependency properties; on the non-animated path the storyboard is empty
        // and nothing animates.
        BeginStoryboard(storyboard);
    }

    /// <summary>
    /// Rebuilds the bottom colors for the checked state, then clears the blur and raises
    /// ButtonOpacity to 1.
    /// </summary>
    public void FadeIn()
    {
        Storyboard storyboard = new Storyboard();
        Timeline.SetDesiredFrameRate(storyboard, Common.DesiredFrameRate);
        int fadeInLength = ((ButtonDataContext)DataContext).globalButtonData.FadeInLength;
        // delay holds back both fade-in animations, in milliseconds. Example: FlashActive
        // with FlashDelay 120 and FadeInLength 200 makes the blur clear between 120 ms and 320 ms.
        int delay = ((ButtonDataContext)DataContext).globalButtonData.FlashDelay;
        // FlashDelay applies only while FlashActive is set; otherwise both animations start at
        // once.
        if (!((ButtonDataContext)DataContext).globalButtonData.FlashActive)
        {
            delay = 0;
        }
        ButtonColorData bcd = ((ButtonDataContext)DataContext).buttonColorData;
        GlobalButtonData gbd = ((ButtonDataContext)DataContext).globalButtonData;
        // Top background and top border keep their current values. Only the bottom pair is
        // rebuilt, from the highlighted channels when IsChecked and from the base channels
        // otherwise.
        Color cTopColor = TopColor;
        Color cBottomColor = BottomColor;
        Color cTopStroke = TopBorderColor;
        Color cBottomStroke = BottomBorderColor;
        if (IsChecked)
        {
            cBottomColor.R = bcd.ColorR_BG_Bottom_Highlight;
            cBottomColor.G = bcd.ColorG_BG_Bottom_Highlight;
            cBottomColor.B = bcd.ColorB_BG_Bottom_Highlight;
            cBottomColor.A = bcd.ColorA_BG_Bottom_Highlight;
            cBottomStroke.R = bcd.ColorR_Border_Bottom_Highlight;
            cBottomStroke.G = bcd.ColorG_Border_Bottom_Highlight;
            cBottomStroke.B = bcd.ColorB_Border_Bottom_Highlight;
            cBottomStroke.A = bcd.ColorA_Border_Bottom_Highlight;
        }
        else
        {
            cBottomColor.R = bcd.ColorR_BG_Bottom;
            cBottomColor.G = bcd.ColorG_BG_Bottom;
            cBottomColor.B = bcd.ColorB_BG_Bottom;
            cBottomColor.A = bcd.ColorA_BG_Bottom;
            cBottomStroke.R = bcd.ColorR_Border_Bottom;
            cBottomStroke.G = bcd.ColorG_Border_Bottom;
            cBottomStroke.B = bcd.ColorB_Border_Bottom;
            cBottomStroke.A = bcd.ColorA_Border_Bottom;
        }
        TopColor = cTopColor;
        BottomColor = cBottomColor;
        TopBorderColor = cTopStroke;
        BottomBorderColor = cBottomStroke;
        // An owner with a non-null callerOctopus also cancels the delay, overriding FlashActive.
        // Example: FlashActive with FlashDelay 120 and such an owner starts both animations at 0
        // ms.
        if (OwnerOctopus != null && OwnerOctopus.callerOctopus != null)
        {
            delay = 0;
        }
        // The opacity step lasts 1 ms while the blur lasts FadeInLength, so the button reaches
        // full opacity right after the delay and then sharpens. Example: delay 0 and FadeInLength
        // 200 give opacity 1 after 1 ms and blur 0 after 200 ms.
        if (gbd.FadeAnimations)
        {
            // The explicit From of 7.5, and of 0 for opacity, restarts the fade from fully blurred
            // and transparent even on a button already shown.
            DoubleAnimation blurAnimation = new DoubleAnimation
            {
                From = 7.5,
                To = 0.0,
                BeginTime = TimeSpan.FromMilliseconds(delay),
                Duration = TimeSpan.FromMilliseconds(fadeInLength),
                FillBehavior = FillBehavior.HoldEnd
            };
            DoubleAnimation opacityAnimation = new DoubleAnimation
            {
                From = 0.0,
                To = 1.0,
                BeginTime = TimeSpan.FromMilliseconds(delay),
                Duration = TimeSpan.FromMilliseconds(1.0),
                FillBehavior = FillBehavior.HoldEnd
            };
            blurAnimation.Completed += delegate
            {
                BlurEffect = 0.0;
            };
            opacityAnimation.Completed += delegate
            {
                ButtonOpacity = 1.0;
            };
            Storyboard.SetTargetProperty(blurAnimation, new PropertyPath(BlurEffectProperty));
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(ButtonOpacityProperty));
            storyboard.Children.Add(blurAnimation);
            storyboard.Children.Add(opacityAnimation);
        }
        else
        {
            // The non-animated path applies the end state immediately and ignores the delay.
            BlurEffect = 0.0;
            ButtonOpacity = 1.0;
        }
        // FadeOut and both mouse fades also zero ShadowOpacity when Shadows is off, so a disabled
        // shadow stays hidden across all fades.
        if (!gbd.Shadows)
        {
            ShadowOpacity = 0.0;
        }
        BeginStoryboard(storyboard);
    }

    /// <summary>
    /// Cross-fades from default text to spinner text. Both animations wait SpinnerDelay ms; then
    /// spinner text rises over FadeInLength while default text falls over FadeOutLength. Example:
    /// SpinnerDelay 500, FadeInLength 200 and FadeOutLength 300 give spinner text at 1 by 700 ms
    /// and default text at 0 by 800 ms. FadeAnimations is not consulted.
    /// </summary>
    public void FadeToSpinner()
    {
        int fadeOutLength = ((ButtonDataContext)DataContext).globalButtonData.FadeOutLength;
        int fadeInLength = ((ButtonDataContext)DataContext).globalButtonData.FadeInLength;
        int spinnerDelay = ((ButtonDataContext)DataContext).globalButtonData.SpinnerDelay;
        Storyboard storyboard = new Storyboard();
        Timeline.SetDesiredFrameRate(storyboard, Common.DesiredFrameRate);
        DoubleAnimation spinnerTextAnimation = new DoubleAnimation
        {
            From = 0.0,
            To = 1.0,
            BeginTime = TimeSpan.FromMilliseconds(spinnerDelay),
            Duration = TimeSpan.FromMilliseconds(fadeInLength),
            FillBehavior = FillBehavior.HoldEnd
        };
        // Because both From values are explicit, the cross-fade always runs the full range instead
        // of continuing from a partial state.
        DoubleAnimation defaultTextAnimation = new DoubleAnimation
        {
            From = 1.0,
            To = 0.0,
            BeginTime = TimeSpan.FromMilliseconds(spinnerDelay),
            Duration = TimeSpan.FromMilliseconds(fadeOutLength),
            FillBehavior = FillBehavior.HoldEnd
        };
        spinnerTextAnimation.Completed += delegate
        {
            SpinnerTextOpacity = 1.0;
        };
        defaultTextAnimation.Completed += delegate
        {
            DefaultTextOpacity = 0.0;
        };
        Storyboard.SetTargetProperty(spinnerTextAnimation, new PropertyPath(SpinnerTextOpacityProperty));
        Storyboard.SetTargetProperty(defaultTextAnimation, new PropertyPath(DefaultTextOpacityProperty));
        storyboard.Children.Add(spinnerTextAnimation);
        storyboard.Children.Add(defaultTextAnimation);
        BeginStoryboard(storyboard);
    }

    /// <summary>
    /// The reverse of FadeToSpinner, with no delay. Example: FadeInLength 200 and FadeOutLength 300
    /// bring default text to 1 at 200 ms and spinner text to 0 at 300 ms.
    /// </summary>
    public void FadeToDefault()
    {
        int fadeOutLength = ((ButtonDataContext)DataContext).globalButtonData.FadeOutLength;
        int fadeInLength = ((ButtonDataContext)DataContext).globalButtonData.FadeInLength;
        Storyboard storyboard = new Storyboard();
        Timeline.SetDesiredFrameRate(storyboard, Common.DesiredFrameRate);
        DoubleAnimation defaultTextAnimation = new DoubleAnimation
        {
            From = 0.0,
            To = 1.0,
            BeginTime = TimeSpan.FromMilliseconds(0.0),
            Duration = TimeSpan.FromMilliseconds(fadeInLength),
            FillBehavior = FillBehavior.HoldEnd
        };
        DoubleAnimation spinnerTextAnimation = new DoubleAnimation
        {
            From = 1.0,
            To = 0.0,
            BeginTime = TimeSpan.FromMilliseconds(0.0),
            Duration = TimeSpan.FromMilliseconds(fadeOutLength),
            FillBehavior = FillBehavior.HoldEnd
        };
        defaultTextAnimation.Completed += delegate
        {
            DefaultTextOpacity = 1.0;
        };
        spinnerTextAnimation.Completed += delegate
        {
            SpinnerTextOpacity = 0.0;
        };
        Storyboard.SetTargetProperty(defaultTextAnimation, new PropertyPath(DefaultTextOpacityProperty));
        Storyboard.SetTargetProperty(spinnerTextAnimation, new PropertyPath(SpinnerTextOpacityProperty));
        storyboard.Children.Add(defaultTextAnimation);
        storyboard.Children.Add(spinnerTextAnimation);
        BeginStoryboard(storyboard);
    }

    /// <summary>
    /// Z-index 1 lifts the button above siblings left at 0 when its parent is a Panel;
    /// FadeMouseLeave sets it back to 0.
    /// </summary>
    public void FadeMouseEnter()
    {
        Panel.SetZIndex(this, 1);
        Storyboard storyboard = new Storyboard();
        Timeline.SetDesiredFrameRate(storyboard, Common.DesiredFrameRate);
        GlobalButtonData gbd = ((ButtonDataContext)DataContext).globalButtonData;
        _ = gbd.HighlightFadeLength;
        ButtonColorData bcd = ((ButtonDataContext)DataContext).buttonColorData;
        // The six highlight colors are built from ButtonColorData on every call, so edits to that
        // data show on the next hover.
        Color HighlightedBGTopColor = new Color
        {
            R = bcd.ColorR_BG_Top_Highlight,
            G = bcd.ColorG_BG_Top_Highlight,
            B = bcd.ColorB_BG_Top_Highlight,
            A = bcd.ColorA_BG_Top_Highlight
        };
        Color HighlightedBGBottomColor = new Color
        {
            R = bcd.ColorR_BG_Bottom_Highlight,
            G = bcd.ColorG_BG_Bottom_Highlight,
            B = bcd.ColorB_BG_Bottom_Highlight,
            A = bcd.ColorA_BG_Bottom_Highlight
        };
        Color HighlightedBorderTopColor = new Color
        {
            R = bcd.ColorR_Border_Top_Highlight,
            G = bcd.ColorG_Border_Top_Highlight,
            B = bcd.ColorB_Border_Top_Highlight,
            A = bcd.ColorA_Border_Top_Highlight
        };
        Color HighlightedBorderBottomColor = new Color
        {
            R = bcd.ColorR_Border_Bottom_Highlight,
            G = bcd.ColorG_Border_Bottom_Highlight,
            B = bcd.ColorB_Border_Bottom_Highlight,
            A = bcd.ColorA_Border_Bottom_Highlight
        };
        Color HighlightedTextColor = new Color
        {
            R = bcd.ColorR_Text_Highlight,
            G = bcd.ColorG_Text_Highlight,
            B = bcd.ColorB_Text_Highlight,
            A = bcd.ColorA_Text_Highlight
        };
        Color HighlightedShadowColor = new Color
        {
            R = bcd.ColorR_Shadow_Highlight,
            G = bcd.ColorG_Shadow_Highlight,
            B = bcd.ColorB_Shadow_Highlight,
            A = bcd.ColorA_Shadow_Highlight
        };
        // Each group animates only when its switch is on. From reads the property's current
        // effective value, including any running animation, so leaving and re-entering mid-fade
        // continues from the partly blended color instead of jumping.
        if (gbd.BackgroundAnimations)
        {
            ColorAnimation topColorAnimation = new ColorAnimation
            {
                From = TopColor,
                To = HighlightedBGTopColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            ColorAnimation bottomColorAnimation = new ColorAnimation
            {
                From = BottomColor,
                To = HighlightedBGBottomColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            // FillBehavior.Stop drops the animated value when the clock ends, so each Completed
            // handler must store the target locally; without it the property would fall back to
            // its value from before the animation.
            topColorAnimation.Completed += delegate
            {
                TopColor = HighlightedBGTopColor;
            };
            bottomColorAnimation.Completed += delegate
            {
                BottomColor = HighlightedBGBottomColor;
            };
            Storyboard.SetTargetProperty(topColorAnimation, new PropertyPath(TopColorProperty));
            Storyboard.SetTargetProperty(bottomColorAnimation, new PropertyPath(BottomColorProperty));
            storyboard.Children.Add(topColorAnimation);
            storyboard.Children.Add(bottomColorAnimation);
        }
        else
        {
            // With the switch off the highlight is applied at once.
            TopColor = HighlightedBGTopColor;
            BottomColor = HighlightedBGBottomColor;
        }
        if (gbd.BorderAnimations)
        {
            ColorAnimation topStrokeAnimation = new ColorAnimation
            {
                From = TopBorderColor,
                To = HighlightedBorderTopColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            ColorAnimation bottomStrokeAnimation = new ColorAnimation
            {
                From = BottomBorderColor,
                To = HighlightedBorderBottomColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            topStrokeAnimation.Completed += delegate
            {
                TopBorderColor = HighlightedBorderTopColor;
            };
            bottomStrokeAnimation.Completed += delegate
            {
                BottomBorderColor = HighlightedBorderBottomColor;
            };
            Storyboard.SetTargetProperty(topStrokeAnimation, new PropertyPath(TopBorderColorProperty));
            Storyboard.SetTargetProperty(bottomStrokeAnimation, new PropertyPath(BottomBorderColorProperty));
            storyboard.Children.Add(topStrokeAnimation);
            storyboard.Children.Add(bottomStrokeAnimation);
        }
        else
        {
            TopBorderColor = HighlightedBorderTopColor;
            BottomBorderColor = HighlightedBorderBottomColor;
        }
        // The text fades from its current DefaultTextColor, which starts as LightGray from the
        // property metadata.
        if (gbd.TextAnimations)
        {
            ColorAnimation textColorAnimation = new ColorAnimation
            {
                From = DefaultTextColor,
                To = HighlightedTextColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            textColorAnimation.Completed += delegate
            {
                DefaultTextColor = HighlightedTextColor;
            };
            Storyboard.SetTargetProperty(textColorAnimation, new PropertyPath(DefaultTextColorProperty));
            storyboard.Children.Add(textColorAnimation);
        }
        else
        {
            DefaultTextColor = HighlightedTextColor;
        }
        // Shadow animation needs both ShadowAnimations and Shadows; color, radius, opacity and
        // depth then move together toward the highlighted values in GlobalButtonData.
        if (gbd.ShadowAnimations && gbd.Shadows)
        {
            ColorAnimation shadowColorAnimation = new ColorAnimation
            {
                From = ShadowColor,
                To = HighlightedShadowColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            DoubleAnimation shadowRadiusAnimation = new DoubleAnimation
            {
                From = ShadowRadius,
                To = gbd.ShadowRadiusHighlighted,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            DoubleAnimation shadowOpacityAnimation = new DoubleAnimation
            {
                From = ShadowOpacity,
                To = gbd.ShadowOpacityHighlighted,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            DoubleAnimation shadowDepthAnimation = new DoubleAnimation
            {
                From = ShadowDepth,
                To = gbd.ShadowDepthHighlighted,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            shadowColorAnimation.Completed += delegate
            {
                ShadowColor = HighlightedShadowColor;
            };
            shadowRadiusAnimation.Completed += delegate
            {
                ShadowRadius = gbd.ShadowRadiusHighlighted;
            };
            shadowOpacityAnimation.Completed += delegate
            {
                ShadowOpacity = gbd.ShadowOpacityHighlighted;
            };
            shadowDepthAnimation.Completed += delegate
            {
                ShadowDepth = gbd.ShadowDepthHighlighted;
            };
            Storyboard.SetTargetProperty(shadowColorAnimation, new PropertyPath(ShadowColorProperty));
            Storyboard.SetTargetProperty(shadowRadiusAnimation, new PropertyPath(ShadowRadiusProperty));
            Storyboard.SetTargetProperty(shadowOpacityAnimation, new PropertyPath(ShadowOpacityProperty));
            Storyboard.SetTargetProperty(shadowDepthAnimation, new PropertyPath(ShadowDepthProperty));
            storyboard.Children.Add(shadowColorAnimation);
            storyboard.Children.Add(shadowRadiusAnimation);
            storyboard.Children.Add(shadowOpacityAnimation);
            storyboard.Children.Add(shadowDepthAnimation);
        }
        else
        {
            // Covers ShadowAnimations off or Shadows off: opacity takes the highlighted value only
            // with Shadows on and 0 otherwise, while color, radius and depth are set in both
            // cases.
            if (gbd.Shadows)
            {
                ShadowOpacity = gbd.ShadowOpacityHighlighted;
            }
            else
            {
                ShadowOpacity = 0.0;
            }
            ShadowColor = HighlightedShadowColor;
            ShadowRadius = gbd.ShadowRadiusHighlighted;
            ShadowDepth = gbd.ShadowDepthHighlighted;
        }
        // With every switch off the storyboard is empty and all values were already set above.
        BeginStoryboard(storyboard);
    }

    /// <summary>
    /// Undoes FadeMouseEnter under the same switches and over the same HighlightFadeLength, fading
    /// each group back to its base values.
    /// </summary>
    public void FadeMouseLeave()
    {
        Panel.SetZIndex(this, 0);
        Storyboard storyboard = new Storyboard();
        Timeline.SetDesiredFrameRate(storyboard, Common.DesiredFrameRate);
        GlobalButtonData gbd = ((ButtonDataContext)DataContext).globalButtonData;
        ButtonColorData bcd = ((ButtonDataContext)DataContext).buttonColorData;
        Color BaseBGTopColor = new Color
        {
            R = bcd.ColorR_BG_Top,
            G = bcd.ColorG_BG_Top,
            B = bcd.ColorB_BG_Top,
            A = bcd.ColorA_BG_Top
        };
        Color BaseBGBottomColor = new Color
        {
            R = bcd.ColorR_BG_Bottom,
            G = bcd.ColorG_BG_Bottom,
            B = bcd.ColorB_BG_Bottom,
            A = bcd.ColorA_BG_Bottom
        };
        Color BaseBorderTopColor = new Color
        {
            R = bcd.ColorR_Border_Top,
            G = bcd.ColorG_Border_Top,
            B = bcd.ColorB_Border_Top,
            A = bcd.ColorA_Border_Top
        };
        Color BaseBorderBottomColor = new Color
        {
            R = bcd.ColorR_Border_Bottom,
            G = bcd.ColorG_Border_Bottom,
            B = bcd.ColorB_Border_Bottom,
            A = bcd.ColorA_Border_Bottom
        };
        Color BaseBGBottomColorChecked = new Color
        {
            R = bcd.ColorR_BG_Bottom_Highlight,
            G = bcd.ColorG_BG_Bottom_Highlight,
            B = bcd.ColorB_BG_Bottom_Highlight,
            A = bcd.ColorA_BG_Bottom_Highlight
        };
        Color BaseBorderBottomColorChecked = new Color
        {
            R = bcd.ColorR_Border_Bottom_Highlight,
            G = bcd.ColorG_Border_Bottom_Highlight,
            B = bcd.ColorB_Border_Bottom_Highlight,
            A = bcd.ColorA_Border_Bottom_Highlight
        };
        // Text returns to the base text channels, not to the LightGray registered default.
        Color BaseTextColor = new Color
        {
            R = bcd.ColorR_Text_Base,
            G = bcd.ColorG_Text_Base,
            B = bcd.ColorB_Text_Base,
            A = bcd.ColorA_Text_Base
        };
        Color BaseShadowColor = new Color
        {
            R = bcd.ColorR_Shadow_Base,
            G = bcd.ColorG_Shadow_Base,
            B = bcd.ColorB_Shadow_Base,
            A = bcd.ColorA_Shadow_Base
        };
        // A checked button takes the highlighted bottom colors as its base, so after the pointer
        // leaves its bottom background and border stay highlighted while the top returns to base.
        if (IsChecked)
        {
            BaseBGBottomColor = BaseBGBottomColorChecked;
            BaseBorderBottomColor = BaseBorderBottomColorChecked;
        }
        if (gbd.BackgroundAnimations)
        {
            ColorAnimation topColorAnimation = new ColorAnimation
            {
                From = TopColor,
                To = BaseBGTopColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            ColorAnimation bottomColorAnimation = new ColorAnimation
            {
                From = BottomColor,
                To = BaseBGBottomColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            topColorAnimation.Completed += delegate
            {
                TopColor = BaseBGTopColor;
            };
            bottomColorAnimation.Completed += delegate
            {
                BottomColor = BaseBGBottomColor;
            };
            Storyboard.SetTargetProperty(topColorAnimation, new PropertyPath(TopColorProperty));
            Storyboard.SetTargetProperty(bottomColorAnimation, new PropertyPath(BottomColorProperty));
            storyboard.Children.Add(topColorAnimation);
            storyboard.Children.Add(bottomColorAnimation);
        }
        else
        {
            TopColor = BaseBGTopColor;
            BottomColor = BaseBGBottomColor;
        }
        if (gbd.BorderAnimations)
        {
            ColorAnimation topStrokeAnimation = new ColorAnimation
            {
                From = TopBorderColor,
                To = BaseBorderTopColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            ColorAnimation btmStrokeAnimation = new ColorAnimation
            {
                From = BottomBorderColor,
                To = BaseBorderBottomColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            topStrokeAnimation.Completed += delegate
            {
                TopBorderColor = BaseBorderTopColor;
            };
            btmStrokeAnimation.Completed += delegate
            {
                BottomBorderColor = BaseBorderBottomColor;
            };
            Storyboard.SetTargetProperty(topStrokeAnimation, new PropertyPath(TopBorderColorProperty));
            Storyboard.SetTargetProperty(btmStrokeAnimation, new PropertyPath(BottomBorderColorProperty));
            storyboard.Children.Add(topStrokeAnimation);
            storyboard.Children.Add(btmStrokeAnimation);
        }
        else
        {
            TopBorderColor = BaseBorderTopColor;
            BottomBorderColor = BaseBorderBottomColor;
        }
        if (gbd.TextAnimations)
        {
            ColorAnimation textColorAnimation = new ColorAnimation
            {
                From = DefaultTextColor,
                To = BaseTextColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            textColorAnimation.Completed += delegate
            {
                DefaultTextColor = BaseTextColor;
            };
            Storyboard.SetTargetProperty(textColorAnimation, new PropertyPath(DefaultTextColorProperty));
            storyboard.Children.Add(textColorAnimation);
        }
        else
        {
            DefaultTextColor = BaseTextColor;
        }
        if (gbd.ShadowAnimations && gbd.Shadows)
        {
            ColorAnimation shadowColorAnimation = new ColorAnimation
            {
                From = ShadowColor,
                To = BaseShadowColor,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            // Radius, opacity and depth return to the GlobalButtonData base values, so after the
            // first hover the registered shadow defaults no longer apply.
            DoubleAnimation shadowRadiusAnimation = new DoubleAnimation
            {
                From = ShadowRadius,
                To = gbd.ShadowRadius,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            DoubleAnimation shadowOpacityAnimation = new DoubleAnimation
            {
                From = ShadowOpacity,
                To = gbd.ShadowOpacity,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            DoubleAnimation shadowDepthAnimation = new DoubleAnimation
            {
                From = ShadowDepth,
                To = gbd.ShadowDepth,
                BeginTime = TimeSpan.FromMilliseconds(0.0),
                Duration = TimeSpan.FromMilliseconds(gbd.HighlightFadeLength),
                FillBehavior = FillBehavior.Stop
            };
            shadowColorAnimation.Completed += delegate
            {
                ShadowColor = BaseShadowColor;
            };
            shadowRadiusAnimation.Completed += delegate
            {
                ShadowRadius = gbd.ShadowRadius;
            };
            shadowOpacityAnimation.Completed += delegate
            {
                ShadowOpacity = gbd.ShadowOpacity;
            };
            shadowDepthAnimation.Completed += delegate
            {
                ShadowDepth = gbd.ShadowDepth;
            };
            Storyboard.SetTargetProperty(shadowColorAnimation, new PropertyPath(ShadowColorProperty));
            Storyboard.SetTargetProperty(shadowRadiusAnimation, new PropertyPath(ShadowRadiusProperty));
            Storyboard.SetTargetProperty(shadowOpacityAnimation, new PropertyPath(ShadowOpacityProperty));
            Storyboard.SetTargetProperty(shadowDepthAnimation, new PropertyPath(ShadowDepthProperty));
            storyboard.Children.Add(shadowColorAnimation);
            storyboard.Children.Add(shadowRadiusAnimation);
            storyboard.Children.Add(shadowOpacityAnimation);
            storyboard.Children.Add(shadowDepthAnimation);
        }
        else
        {
            // The same fallback as in FadeMouseEnter, using base values; Shadows off keeps opacity
            // at 0.
            if (gbd.Shadows)
            {
                ShadowOpacity = gbd.ShadowOpacity;
            }
            else
            {
                ShadowOpacity = 0.0;
            }
            ShadowColor = BaseShadowColor;
            ShadowRadius = gbd.ShadowRadius;
            ShadowDepth = gbd.ShadowDepth;
        }
        BeginStoryboard(storyboard);
    }

    /// <summary>
    /// Within this class it is raised only by the three internal data setters.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Public, so other code can raise notifications through it; nothing happens when no handler is
    /// attached.
    /// </summary>
    public void NotifyPropertyChanged(string propertyName)
    {
        if (this.PropertyChanged != null)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
