/*
 * Provides a flyout panel whose hosted elements live in PART_Host and whose container width and
 * tip size are animated dependency properties. When the mouse enters FlyoutGrid, TipSize shrinks
 * to 0 and ContainerSize grows to 36, both after a 250 ms delay. When the mouse leaves, TipSize
 * returns to 6 and ContainerSize collapses to 0 at once. Each animation holds its end value, and
 * its Completed handler writes that value as the local value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Brush = System.Windows.Media.Brush;

namespace Octopus
{
	[ContentProperty("Children")]
	public partial class SideBar : UserControl
	{
		/// <summary>
		/// Hide and UnHide animate TipSize between 0 and 6. No default is registered, so it starts
		/// at 0.
		/// </summary>
		public static readonly System.Windows.DependencyProperty TipSizeProperty = DependencyProperty.Register("TipSize", typeof(double), typeof(SideBar));

		public double TipSize
		{
			get
			{
				return (double)GetValue(TipSizeProperty);
			}

			set
			{
				SetValue(TipSizeProperty, value);
			}
		}

		/// <summary>
		/// Open and Close animate ContainerSize between 0 and 36. It starts at 0.
		/// </summary>
		public static readonly DependencyProperty ContainerSizeProperty = DependencyProperty.Register("ContainerSize", typeof(double), typeof(SideBar));

		public double ContainerSize
		{
			get
			{
				return (double)GetValue(ContainerSizeProperty);
			}

			set
			{
				SetValue(ContainerSizeProperty, value);
			}
		}

		/// <summary>
		/// Registered read-only, so only code holding this key can replace the collection.
		/// ContentProperty routes XAML content here.
		/// </summary>
		public static readonly DependencyPropertyKey ChildrenProperty = DependencyProperty.RegisterReadOnly("Children", typeof(UIElementCollection), typeof(SideBar), new PropertyMetadata());

		public UIElementCollection Children
		{
			get
			{
				return (UIElementCollection)GetValue(ChildrenProperty.DependencyProperty);

			}
			private set
			{
				SetValue(ChildrenProperty, value);
			}
		}
		
		public SideBar()
		{
			this.InitializeComponent();
			// Exposes PART_Host's own collection, so children added here land in that panel. This
			// needs InitializeComponent to have run first.
			this.Children = this.PART_Host.Children;

			this.FlyoutGrid.MouseEnter += FlyoutHandle_MouseEnter;
            this.FlyoutGrid.MouseLeave += FlyoutHandle_MouseLeave;//Closes when the leaving the bottom control


        }

		private void FlyoutCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this.Open();
		}

        private void FlyoutHandle_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            UnHide();
            this.Close();
        }

        private void FlyoutHandle_MouseEnter(object sender, MouseEventArgs e)
		{
            Hide();
            this.Open();
		}

		public  void Hide()
		{
			

            DoubleAnimation anim = new DoubleAnimation
            {
                DecelerationRatio = 0.6,
                To = 0,
                BeginTime = TimeSpan.FromMilliseconds(250),
                Duration = TimeSpan.FromMilliseconds(400),
                FillBehavior = FillBehavior.HoldEnd
            };

            // Writing the local value keeps the base value equal to the end value the animation
            // holds.
            anim.Completed += (s, a) => TipSize = 0;
            // BeginAnimation replaces any running TipSize animation and starts from the current
            // animated value.
            BeginAnimation(TipSizeProperty, anim);

        }

		public void UnHide()
		{

			DoubleAnimation anim = new DoubleAnimation
			{
				To = 6,
				BeginTime = TimeSpan.FromMilliseconds(0),
				Duration = TimeSpan.FromMilliseconds(400),
				FillBehavior = FillBehavior.HoldEnd
			};

			anim.Completed += (s, a) => TipSize = 6;
			BeginAnimation(TipSizeProperty, anim);

		}

        public void Open()
		{
			// The 250 ms BeginTime matches Hide, so the container grows while the tip shrinks.
			DoubleAnimation anim = new DoubleAnimation
			{
				DecelerationRatio = 0.6,
				To = 36,
				BeginTime = TimeSpan.FromMilliseconds(250),
				Duration = TimeSpan.FromMilliseconds(400),
				FillBehavior = FillBehavior.HoldEnd
			};

			anim.Completed += (s, a) => ContainerSize = 36;
			BeginAnimation(ContainerSizeProperty, anim);
		
		}

		public void Close()
		{
			// A zero BeginTime makes closing start immediately on mouse leave.
			DoubleAnimation anim = new DoubleAnimation
			{
				DecelerationRatio = 0.6,
				To = 0,
				BeginTime = TimeSpan.FromMilliseconds(0),
				Duration = TimeSpan.FromMilliseconds(400),
				FillBehavior = FillBehavior.HoldEnd
			};

			anim.Completed += (s, a) => ContainerSize = 0;
			BeginAnimation(ContainerSizeProperty, anim);
		}
	}
}
