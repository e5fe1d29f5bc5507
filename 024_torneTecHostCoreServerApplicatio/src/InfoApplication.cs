using System;
using System.IO;

using torneTec.HostCoreServer;
using torneTec.HostCoreServer.ApplicationFrame.CoreApplicationManagement.Messages;
using torneTec.Common.MessageHandler.MessageWrapper;

namespace torneTec.HostCoreServer.ApplicationFrame
{
    /// <summary>
    /// This class generates the info.application describing the application
    /// </summary>
    [Serializable]
    class InfoApplication
    {
        /// <summary>
        /// Allocate an info.application generator
        /// </summary>
        public InfoApplication()
        {
        }

        /// <summary>
        /// This method generates the info application and writes them into a output file
        /// </summary>
        /// <param name="outputFilePath">Path to the output file</param>
        /// <param name="applicationFileName">The name of the file that contains the simulator implemantation</param>
        /// <returns>The name of the file that is generated</returns>
        public string GenerateInfoApplicationFile(string outputFilePath, string applicationFileName)
        {
            // The file name is fixed, so each call replaces any earlier info.application in the
            // same folder.
            string outputFilename = "info.application";
            string outputFileNameWithPath = Path.Combine(outputFilePath, outputFilename);

            try
            {
                // StreamWriter overwrites an existing file and writes UTF-8 without a byte order
                // mark; the using block makes sure it is flushed and closed.
                using (StreamWriter writer = new StreamWriter(outputFileNameWithPath))
                {
                    writer.Write("ApplicationImageFile=");
                    writer.WriteLine(applicationFileName);
                }
            }
            catch (Exception exc)
            {
                // Unlike FileHandling, failures here are thrown as a MessageException rather than
                // returned. The message carries the full path, while the success return is only
                // the bare file name.
                throw new torneTec.Common.MessageHandler.MessageWrapper.MessageException(
                    new COREAPPLMANAGEMENT_E_SDFGENFAILED(outputFileNameWithPath,exc.Message));
            }

            return outputFilename;
        }
    }
}
