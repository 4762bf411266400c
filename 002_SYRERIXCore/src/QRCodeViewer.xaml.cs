/*
 * Page that renders a QR code for a string fetched from the shared OrderViewModel, which is also
 * its DataContext. Unloading the page asks that view model to stop its timer. ShowQRCode encodes
 * at error-correction level Q with 20 pixels per module.
 */
namespace SYRERIX.Core
{
	using QRCoder;
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Imaging;
	using System.IO;

	/// <summary>
	/// Interaction logic for QRCodeViewer.xaml
	/// </summary>
	public partial class QRCodeViewer : Page
	{
		public QRCodeViewer()
		{
			InitializeComponent();
			DataContext = IoC.Get<OrderViewModel>();
			Unloaded += QRCodeViewer_Unloaded;
		}

		private void QRCodeViewer_Unloaded(object sender, RoutedEventArgs e)
		{
			var orderViewModel = DataContext as OrderViewModel;
			orderViewModel.TryStopTimer();
		}

		public async void ShowQRCode()
		{
			var content = await IoC.Get<OrderViewModel>().GetQRCode();
			QRCodeGenerator qrGenerator = new QRCodeGenerator();
			var data = qrGenerator.CreateQrCode(content, QRCodeGenerator.ECCLevel.Q);
			BitmapByteQRCode qrCode = new BitmapByteQRCode(data);
			byte[] qrCodeAsBitmapByteArr = qrCode.GetGraphic(20);
			QRImage.Source = LoadImage(qrCodeAsBitmapByteArr);
		}

		private static BitmapImage LoadImage(byte[] imageData)
		{
			if (imageData == null || imageData.Length == 0) return null;
			var image = new BitmapImage();
			using (var mem = new MemoryStream(imageData))
			{
				mem.Position = 0;
				image.BeginInit();
				image.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
				// OnLoad decodes everything during EndInit, which is needed because the
				// MemoryStream is disposed when the using block ends; Freeze then makes the image
				// read-only and shareable across threads.
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.UriSource = null;
				image.StreamSource = mem;
				image.EndInit();
			}
			image.Freeze();
			return image;
		}
	}
}
