/*
 * Android IPDFGeneratorService registered with the Forms DependencyService. Creation hands the
 * HTML, file name and callback to PdfCreator. Printing resolves the file name under the app's
 * folder and passes that path to the system print service through CustomPrintDocumentAdapter.
 */
using Android.App;
using Android.Print;
using System.IO;
using Android.OS;
using SELLEZO.Droid.Helpers;
using SELLEZO.Droid.Services;
using SELLEZO.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(PDFGeneratorService))]
namespace SELLEZO.Droid.Services
{
    public class PDFGeneratorService : IPDFGeneratorService
    {
        public void CreatePDF(string htmlDoc, string fileName, PDFCreationHandler pdfCreationResponse)
        {
            var generator = new PdfCreator(fileName, pdfCreationResponse);
            generator.GeneratePDF(htmlDoc);
        }

        public string GetFilePath(string fileName)
        {
            // Joins the external storage root, a folder named after the app, and then the file
            // name; PrintPDF looks files up at this path.
            var filePath = Path.Combine(Path.Combine(Environment.ExternalStorageDirectory.AbsolutePath, AppInfo.Name), fileName);
            
            return filePath;
        }

        public void PrintPDF(string fileName)
        {
            var filePath = GetFilePath(fileName);
            var activity = (Activity)Platform.CurrentActivity;
            PrintManager printManager = (PrintManager)activity.GetSystemService(Android.Content.Context.PrintService);
            PrintDocumentAdapter printAdapter = new CustomPrintDocumentAdapter(filePath);
            // The file name doubles as the print job name, and null attributes leave the settings
            // to the print dialog.
            printManager.Print(fileName, printAdapter, null);
        }
    }
}
