/*
 * A WPF grid that hosts a navigation frame (InfoView), a header selector, a name filter box, a
 * floating detail popup and a timed info prompt. ShowDetail and HideDetail keep a count of open
 * requests. The first show opens the popup and hooks a left-click handler on App.Mainpage, so any
 * click calls HideDetail. The last hide closes the popup and unhooks it. IsHide closes the popup
 * for a while and reopens it later, and Search either filters the current list page in place or
 * navigates to a search URI.
 */
using ChildUI.Pages;
using MediaUI.Annotations;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Windows.Threading;
using UIBase.Control;

namespace ChildUI
{
	public partial class MediaSelector
		: Grid, INotifyPropertyChanged
	{
		#region IsHide
		public static readonly DependencyProperty IsHideProperty
			= DependencyProperty.Register("IsHide", typeof(bool), typeof(MediaSelector), new PropertyMetadata(false, IsHideChanged));

		public bool IsHide
		{
			get { return (bool)GetValue(IsHideProperty); }
			set { SetValue(IsHideProperty, value); }
		}

		private static void IsHideChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			MediaSelector ms = d as MediaSelector;
			ms.OnIsHide((bool)e.NewValue);
		}
		#endregion

		#region Workaround
		/// <summary>
		/// Records whether the popup was open when IsHide turned true, so that setting IsHide back
		/// to false reopens it only in that case.
		/// </summary>
		private bool _showDetail;
		public void OnIsHide(bool bNew)
		{
			if (bNew)
			{
				_showDetail = _detailPopup.IsOpen;
				if (_showDetail)
				{
					App.Mainpage.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(FilterLButtonDown));
					_detailPopup.IsOpen = false;
				}
			}
			else if (_showDetail)
			{
				_detailPopup.IsOpen = true;
				// Passing true for handledEventsToo lets clicks that child elements already
				// handled still reach FilterLButtonDown.
				App.Mainpage.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(FilterLButtonDown), true);
			}
		}
		#endregion

		public MediaSelector()
		{
			this.InitializeComponent();
			// The popup's child stays this bordered container, and ShowDetail swaps the shown
			// content inside it.
			_detailPopup.Child = _detailContainer;
			_timeShowInfo.Tick += _timeShowInfo_Tick;
		}

		public Frame InfoFrame
		{
			get { return this.InfoView; }
		}

		private readonly Popup _detailPopup = new Popup();
		private readonly Border _detailContainer = new Border
		{
			BorderThickness = new Thickness(3),
			BorderBrush = new SolidColorBrush(Color.FromArgb(255, 153, 153, 153)),
			CornerRadius = new CornerRadius(16,16,0,0),
			Background = new SolidColorBrush(Color.FromArgb(255, 55, 55, 55)),
			Padding = new Thickness(6),
		};
		/// <summary>
		/// Counts outstanding ShowDetail calls: after two shows and one hide the popup stays open
		/// with the second content, and after a second hide it closes.
		/// </summary>
		private int _detailShowCount = 0;
		public void ShowDetail(FrameworkElement show)
		{
			show.HorizontalAlignment = HorizontalAlignment.Stretch;
			show.VerticalAlignment = VerticalAlignment.Stretch;

			_detailContainer.Child = show;
			if (_detailShowCount == 0)
			{
				_detailPopup.IsOpen = true;
				App.Mainpage.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(FilterLButtonDown), true);
			}
			_detailShowCount++;
		}

		public void HideDetail()
		{
			_detailShowCount--;
			if (_detailShowCount == 0)
			{
				_detailContainer.Child = null;
				_detailPopup.IsOpen = false;
				// RemoveHandler matches on the delegate's target and method, so this new delegate
				// removes the one added earlier.
				App.Mainpage.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(FilterLButtonDown));
			}
		}

		private void FilterLButtonDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
		{
			HideDetail();
		}

		public void ArrangeDetailPopup()
		{
			if (InfoView.Visibility == Visibility.Collapsed) return;

			var infoViewSize = InfoView.RenderSize;
			// Returns early before layout has given InfoView a size, which would otherwise give
			// the container a negative width or height.
			if (infoViewSize.Width == 0 || infoViewSize.Height == 0) return;

			var point = InfoView.TransformToVisual(null).Transform(new Point(0, 0));
			// With InfoView at (100,50) and 800x600, the popup sits at (130,80) and the container
			// is 740x560, leaving 30 on the right and 10 at the bottom.
			_detailPopup.VerticalOffset = point.Y + 30;
			_detailPopup.HorizontalOffset = point.X + 30;

			_detailContainer.Width = infoViewSize.Width - 60;
			_detailContainer.Height = infoViewSize.Height - 30 - 10;
		}

		private void infoView_OnNavigated(object sender, NavigationEventArgs e)
		{
			var url = e.Uri.OriginalString;
			// Any navigation away from search results clears the filter box, while search
			// navigations keep the typed text.
			if (!url.StartsWith("/Search#")) BoxNameFilter.Empty();
		}

		private void Search_OnClick(object sender, RoutedEventArgs e)
		{
			var list = InfoView.Content as 视频列表;
			if (list != null)
			{
				if (String.IsNullOrEmpty(this.BoxNameFilter.Text))
				{
					this.InfoView.Navigate(new Uri("/Recommand", UriKind.Relative));
					this.HeaderBar.SelectedIndex = 0;
					return;
				}

				// A true result means the list page filtered itself in place, so no search
				// navigation is needed.
				if (list.ApplyNameFilter(this.BoxNameFilter.Text)) return;
			}

			var url = String.Format("/Search#{0}", this.BoxNameFilter.Text);
			this.InfoView.Navigate(new Uri(url, UriKind.Relative));
			// Clears the header selection because the search page has no header entry.
			this.HeaderBar.SelectedIndex = -1;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void NotifyPropertyChanged(string propertyName)
		{
			var h = PropertyChanged;
			if (h != null)
				h(this, new PropertyChangedEventArgs(propertyName));
		}

		private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selection changes that only remove an item carry nothing to navigate to; the item's
			// Args is used as a relative URI.
			if (e.AddedItems.Count == 0) return;
			HeaderItem hItem = e.AddedItems[0] as HeaderItem;
			this.InfoView.Navigate(new Uri(hItem.Args, UriKind.Relative));
		}

		#region InfoPrompt
		public void ShowInfo(string info)
		{
			this.InfoPromptText.Text = info;
			this.InfoPrompt.Visibility = Visibility.Visible;

			this._timeShowInfo.Start();
		}

		private readonly DispatcherTimer _timeShowInfo = new DispatcherTimer
		{
			Interval = new TimeSpan(0, 0, 20),
		};

		/// <summary>
		/// Hides the prompt on the first tick, 20 seconds after Start, and stops the timer so it
		/// fires only once.
		/// </summary>
		private void _timeShowInfo_Tick(object sender, EventArgs e)
		{
			this.InfoPrompt.Visibility = Visibility.Collapsed;
			this._timeShowInfo.Stop();
		}
		#endregion

		public void PreShowDialog()
		{
			// Pauses only when the frame currently shows a 小侦探 page, and PostShowDialog resumes it
			// the same way.
			var detective = InfoView.Content as 小侦探;
			if (detective != null)
				detective.Pause();
		}

		public void PostShowDialog()
		{
			var detective = InfoView.Content as 小侦探;
			if (detective != null)
				detective.Resume();
		}

	}
}
