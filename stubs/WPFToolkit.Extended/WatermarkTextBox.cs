// Stand-in for the third-party WPF toolkit's WatermarkTextBox (WPFToolkit.Extended): a TextBox that shows its Watermark while its text is empty.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Windows.Controls
{
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(object), typeof(WatermarkTextBox), new PropertyMetadata(null, (d, e) => ((WatermarkTextBox)d).ShowWatermark()));

        public object Watermark
        {
            get { return GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            ShowWatermark();
        }

        /// <summary>
        /// Replaces Background to draw the watermark and clears any local Background; the toolkit
        /// draws it through its template instead.
        /// </summary>
        void ShowWatermark()
        {
            if (string.IsNullOrEmpty(Text) && Watermark != null)
            {
                TextBlock watermark = new TextBlock { Text = Watermark.ToString(), Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) };
                Background = new VisualBrush(watermark) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left };
            }
            else
            {
                ClearValue(BackgroundProperty);
            }
        }
    }
}
