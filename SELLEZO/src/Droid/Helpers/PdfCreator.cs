/*
 * Turns an HTML string into a PDF file inside a folder named after the app on external storage.
 * The work runs through an HtmlToPdf object that uses a WebView, and the outcome goes to the
 * caller's PDFCreationHandler through X5HtmlToPdfListener. The handler gets true when the
 * conversion finishes, or false when it fails or setup throws.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Print;
using Android.Webkit;
using Java.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Services;

namespace SELLEZO.Droid.Helpers
{
    public class PdfCreator
    {
        private Context context;
        private string fileName = string.Empty;
        private PDFCreationHandler pdfCreationResponse;



        public PdfCreator(string fileName , PDFCreationHandler pdfCreationResponse)
        {
            this.context = Android.App.Application.Context;
            this.fileName = fileName;
            this.pdfCreationResponse = pdfCreationResponse;
        }

        public void GeneratePDF(string htmlDoc)
        {
            // All the work, including creating the WebView, is queued to the UI thread.
            // GeneratePDF therefore returns before the PDF exists, and the result arrives only
            // through the handler.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The folder is created if it is missing, so the first export on a device does
                    // not fail on a missing directory.
                    var folderDirectory = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, AppInfo.Name);
                    if (!Directory.Exists(folderDirectory))
                    {
                        Directory.CreateDirectory(folderDirectory);
                    }

                    Android.Webkit.WebView mWebView = new Android.Webkit.WebView(context);
                    HtmlToPdf htmlToPdf = new HtmlToPdf(mWebView);
                    htmlToPdf.SetOutputFileName(fileName);
                    htmlToPdf.SetOutputFolder(new Java.IO.File(folderDirectory));
                    htmlToPdf.SetHtmlToPdfListener(new X5HtmlToPdfListener(pdfCreationResponse));
                    // The HTML is loaded with an empty base URL.
                    htmlToPdf.FromHTMLDocument(string.Empty, htmlDoc);
                    htmlToPdf.DoHtmlToPdf();


                }
                catch (Exception ex)
                {
                    ErrorHelper.ReportError(ex);
                    // A setup failure is reported once as false, and no listener call follows for
                    // this attempt.
                    pdfCreationResponse?.Invoke(false);
                }
            });
        }
    }

    public class X5HtmlToPdfListener : HtmlToPdfListener
    {
        private PDFCreationHandler pdfCreationResponse;

        public X5HtmlToPdfListener(PDFCreationHandler pdfCreationResponse)
        {
            this.pdfCreationResponse = pdfCreationResponse;
        }
        public override void OnConversionFailed()
        {
            this.pdfCreationResponse?.Invoke(false);
        }

        /// <summary>
        /// The output path given here is not passed on. The handler only learns that conversion
        /// succeeded.
        /// </summary>
        public override void OnConversionFinished(string pdfOutput)
        {
            this.pdfCreationResponse?.Invoke(true);
        }
    }
}
