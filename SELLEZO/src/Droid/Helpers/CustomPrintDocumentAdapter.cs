/*
 * Lets Android's print framework print a file that already exists on disk. It reports the whole
 * file as one document and streams its bytes unchanged to the printer's file descriptor.
 */
using Android.Print;
using Android.OS;
using System;
using Java.IO;
using SELLEZO.Helpers;

namespace SELLEZO.Droid.Helpers
{
    
    public class CustomPrintDocumentAdapter : PrintDocumentAdapter
    {
        internal CustomPrintDocumentAdapter(string fileDesc)
        {
            this.FileToPrint = fileDesc;
        }

        internal string FileToPrint { get; set; }


        /// <summary>
        /// If printing is cancelled, the framework is told so and no layout is reported. Otherwise
        /// the file path becomes the document name.
        /// </summary>
        public override void OnLayout(PrintAttributes oldAttributes, PrintAttributes newAttributes, CancellationSignal cancellationSignal, LayoutResultCallback callback, Bundle extras)
        {
            if (cancellationSignal.IsCanceled)
            {
                callback.OnLayoutCancelled();
                return;
            }

            PrintDocumentInfo info = new PrintDocumentInfo
                                  .Builder(FileToPrint)
                                  .SetContentType(PrintContentType.Document)
                                  .Build();
            // Passing true tells the framework the content has changed, so it goes on to call
            // OnWrite.
            callback.OnLayoutFinished(info, true);
        }

        public override void OnWrite(PageRange[] pages, Android.OS.ParcelFileDescriptor destination, CancellationSignal cancellationSignal, WriteResultCallback callback)
        {
            
            InputStream input = null;
            OutputStream output = null;
        
            try
            {
                input = new Java.IO.FileInputStream(FileToPrint);
                output = new Java.IO.FileOutputStream(destination.FileDescriptor);

                byte[] buf = new byte[1024];
                int bytesRead;

                // Read returns -1 at end of file, so the loop copies 1024-byte chunks until then.
                // An empty file writes nothing but still reports success.
                while ((bytesRead = input.Read(buf)) > 0)
                {
                    output.Write(buf, 0, bytesRead);
                }
                // All pages are reported as written, whatever ranges were asked for in pages.
                callback.OnWriteFinished(new[] { PageRange.AllPages });
            }
            catch (Java.IO.FileNotFoundException ex)
            {
                // A missing file fails the print job with the exception message and is not logged.
                callback.OnWriteFailed(ex.Message);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                callback.OnWriteFailed(ex.Message);
            }
            finally
            {
                // Both streams are closed even after a failure. A close error is only printed, so
                // it cannot hide the result already reported.
                try
                {
                    input?.Close();
                    output?.Close();
                }
                catch (Java.IO.IOException e)
                {
                    e.PrintStackTrace();
                }
            }
        }
    }
}
