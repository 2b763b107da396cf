/*
 * Builds a PDF from an HTML string under a file name, reporting back through a PDFCreationHandler
 * callback, and can then print it or return its path.
 */
namespace SELLEZO.Services
{
	public delegate void PDFCreationHandler(object param); 

	public interface IPDFGeneratorService
	{
		 void CreatePDF(string htmlDoc, string fileName, PDFCreationHandler pdfCreationResponse);

		void PrintPDF(string fileName);

        string GetFilePath(string fileName);
    }
}
