/*
 * Static helpers shared by the export: taking the first item of a tree collection, checking the
 * target path before anything is written, deciding single-unit mode from the first board, and
 * producing the character that wraps each CSV field. Path problems are reported through the
 * message wrapper passed in, as well as by the return value.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using torneTec.Common.MessageHandler.MessageWrapper;
using torneTec.HostCoreServer.CoreFileExport.Messages;
using torneTec.HostCoreServer.SystemConfiguration;
using System.IO;
using torneTec.HostCoreServer.HWSystem;

namespace torneTec.HostCoreServer.CoreFileExport
{
    internal static class Helper
    {
        #region Helper functions
        /// <summary>
        /// Any first element that is not an ITreeItem makes the cast throw InvalidCastException.
        /// </summary>
        internal static ITreeItem GetFirstElement(ICollection collection)
        {
            // An empty collection gives null.
            IEnumerator enu = collection.GetEnumerator();
            if (!enu.MoveNext())
                return null;
            return (ITreeItem)enu.Current;
        }

        internal static string FormatChanName(IModuleChannel modChan)
        {
            string strVal = modChan.Name.ToString();
            string retVal;
            // Names longer than 20 characters are cut to their first 19 characters plus "~",
            // giving 20 characters. A 25-character name therefore ends up 20 characters long
            // before the quotes are added.
            if (strVal.Length > 20)
                retVal = strVal.Substring(0, 19) + @"~";
            else
                retVal = strVal;
            retVal = Helper.QuotationMark().ToString() + retVal + Helper.QuotationMark().ToString();
            return retVal;
        }

        internal static bool CheckFile(string fileType, string fileName, torneTec.Common.MessageHandler.MessageWrapper.MessageWrapper myMessageWrapper)
        {
            // Only the local copy is normalised to backslashes; the caller's file name is
            // unchanged.
            fileName = fileName.Replace("/", "\\");
            int pos = fileName.LastIndexOf('\\');
            // A name without any directory part skips both checks and is accepted.
            if (pos != -1)
            {
                string directory = fileName.Substring(0, pos);
                if (!System.IO.Directory.Exists(directory))
                {
                    FilePathDoesNotExist mes = new FilePathDoesNotExist(fileType, directory);
                    myMessageWrapper.Submit(mes);
                    return false;
                }
                else if (File.Exists(fileName))
                {
                    // An existing read-only file is rejected. A writable existing file, or a file
                    // that does not exist yet, passes.
                    if ((System.IO.File.GetAttributes(fileName) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                    {
                        FileIsReadOnly mes = new FileIsReadOnly(fileType, fileName);
                        myMessageWrapper.Submit(mes);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Single-unit mode is taken from the first board of the first rack only. It is false when
        /// the topology, rack or board is missing.
        /// </summary>
        internal static bool CreateSingleUnitInfo(ITopology topo)
        {
            if (topo != null)
            {
                IRack rackObj = GetFirstElement(topo.SubTreeItems) as IRack;
                if (rackObj != null)
                {
                    IBoard boardObj = GetFirstElement(rackObj.SubTreeItems) as IBoard;
                    if (boardObj != null)
                        return boardObj.ModulePosition.IsSingleUnit;
                }
            }
            return false;
        }

        /// <summary>
        /// Decodes a single ASCII byte into the character that WriteLine and FormatChanName put
        /// around each field.
        /// </summary>
        internal static char QuotationMark()
        {
            byte[] quote = new byte[1];
            quote[0] = 34;
            char[] quoteCharacter = new char[1];
            System.Text.Encoding
                        .ASCII.GetDecoder()
                            .GetChars(quote, 0, 1, quoteCharacter, 0);
            return quoteCharacter[0];
        }

        #endregion
    }
}
