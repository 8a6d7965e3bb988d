/*
 * Captures the contents of a PowerBuilder DataWindow, identified by a window handle, as a table of
 * strings. A constructor saves the window's data to a temporary file through PBUtils, parses it
 * into Data as string arrays, deletes the file and sets the row and column counts. The other
 * constructor does the same for a list of child DataWindows, first appending their saved files
 * into one master file. The lookup methods read only this snapshot and treat row 0 as the column
 * names, so changes in the window show only after another RetrieveData call.
 */
using MelleVan.Ft.PowerBuilder;
using MelleVan.Ft.Services;
using MelleVan.Ft.Util;
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace MelleVan.Ft.Domain.PBWin32
{
    using Object = System.Object;
    public class DataWindowData
    {
        public int RowCount
        {
            get
            {
                return nRowCount;
            }
        }
        public int ColumnCount
        {
            get
            {
                return nColCount;
            }
        }
        /// <summary>
        /// Retrieves the data at once, using the save type from the install options.
        /// </summary>
        public DataWindowData(IntPtr hWnd)
        {
            if (FtDebug.DEBUG) debug.Debug("Construct");

            this.hWnd = hWnd;
            nRowCount = 0;
            nColCount = 0;

            RetrieveData();
        }
        
        /// <summary>
        /// Child DataWindows are always saved and parsed as tab-separated text.
        /// </summary>
        public DataWindowData(IntPtr hWnd, ArrayList childDataWindows)
        {
            if (FtDebug.DEBUG) debug.Debug("DataWindowData Ctor for hWnd " + hWnd.ToString() + " and childDatawindows " + childDataWindows.Count);
            this.hWnd = hWnd;
            nRowCount = 0;
            nColCount = 0;
            this.childDataWindows = childDataWindows;

            RetrieveDataFromChildDataWindows((int)PBConstants.PBNDWSaveAsType.PBN_Tab);
        }
        
        /// <summary>
        /// Appends the whole secondary file to the primary file. FileMode.Append creates the
        /// primary file if it does not exist, so the first child file creates the master file.
        /// Failures are logged as warnings, and both streams are closed in finally.
        /// </summary>
        public void combineFiles(string primaryFilePath, string secondaryFilePath)
        {
            if (FtDebug.DEBUG ) debug.debug("Combining  files " +  primaryFilePath + " ," + secondaryFilePath);

            FileStream primaryFile = null;
            FileStream secondaryFile = null;
            try
            {
                primaryFile = new FileStream(primaryFilePath, FileMode.Append);
                secondaryFile = new FileStream(secondaryFilePath, FileMode.Open);
                byte[] buffer;
                buffer = new Byte[secondaryFile.Length];
                secondaryFile.Read(buffer, 0, (int)secondaryFile.Length);
                primaryFile.Write(buffer, 0, (int)secondaryFile.Length);
            }
            catch(Exception e)
            {
                debug.StackTrace("Exception in combining files",  e, DebugTrace.MessageLevel.Warning);
            }
            finally
            {
                if (primaryFile != null)
                    primaryFile.Close();
                if (secondaryFile != null)
                    secondaryFile.Close();
            }
        }
        
        private void RetrieveDataFromChildDataWindows(int asType)
        {
            if (FtDebug.DEBUG) debug.Debug(String.Format( "Retrieve Child DataWindow from DW 0x{0:X} asType {1}", hWnd.ToInt32(), asType));
            
            // With a null or empty child list nothing is retrieved, and both counts stay 0.
            if(childDataWindows != null && childDataWindows.Count > 0)
            {
                // GetTempFileName creates an empty file and returns its unique name; the file is
                // deleted and the name is reused as a base for the master file path.
                string tmpDir = Path.GetTempFileName();
                File.Delete(tmpDir);
                string masterFile = tmpDir.Replace(".tmp", "_master.dat");
                IEnumerator enumerator = childDataWindows.GetEnumerator();
                Object current = null;
                while(enumerator.MoveNext())
                {
                    current = enumerator.Current;
                    if(FtDebug.DEBUG) debug.debug("Going through child datawindow : " +current);
                    tmpDir = Path.GetTempFileName();
                    // The child file name is the temp name plus "dw0x", the handle in hex, the
                    // child name and ".dat"; for handle 0x1A2B and child d_items it ends in
                    // dw0x1A2Bd_items.dat.
                    string fileName = tmpDir + String.Format(("dw0x{0:X}" + current + ".dat"), hWnd.ToInt32());
                    File.Delete(tmpDir);
                    StringBuilder savePath = new StringBuilder(fileName);
                    if(FtDebug.DEBUG) debug.debug("Child DataWindow to be saved as - " + savePath);
                    PBUtils.PBNChildDataWindowSaveAs(hWnd, new StringBuilder(current.ToString()), asType, savePath);
                    // Each child file is appended and then deleted, so the master file holds all
                    // child lines in list order.
                    combineFiles(masterFile, fileName);
                    File.Delete(fileName);
                }
                if(FtDebug.DEBUG) debug.debug("Parsing master file: " + masterFile);
                ParseDataWindowDataFile(masterFile);
                File.Delete(masterFile);
                // The row count is the total number of lines across all children. The column count
                // is the widest line, so lines of 3 and 5 fields give 5, and getDataWindowRow pads
                // the shorter rows.
                nRowCount = Data.Count;
                int nTempCol = 0, tempCol = 0;
                for (int i = 0; i < nRowCount; i++)
                {
                    tempCol = ((String[])Data[i]).Length;
                    nColCount = Math.Max(nTempCol, tempCol);
                    nTempCol = nColCount;
                }
                if(FtDebug.DEBUG) debug.verbose("Composite DataWindow data , nRowCount: {0} , nColCount {1}", nRowCount, nColCount);
            }
            
            
        }
        public void RetrieveData()
        {
            // The save type comes from the install option, with DIF as the default.
            int nType = FtInstallOptions.GetIntOption("rft.pbdatawindow.saveastype", (Int32)PBConstants.PBNDWSaveAsType.PBN_DataInterchangeFormat);
            if (FtDebug.DEBUG) debug.Debug(String.Format("RetrieveData from DW 0x{0:X} as {1}", hWnd.ToInt32(), nType));

            StringBuilder pathBuff = new StringBuilder(512);
            
            string strTmpDir = Path.GetTempFileName();
            // The data file path is the temp file name plus a handle suffix, such as dw0x1A2B.dat.
            // Both the empty temp file and the data file are deleted after parsing.
            string szDataFile = strTmpDir + String.Format("dw0x{0:X}.dat", hWnd.ToInt32());

            pathBuff.Append(szDataFile);

            PBUtils.PBNDataWindowSaveAs(hWnd, nType, pathBuff);

            DataInterchangeFormat difData = null;
            // Only the tab type is parsed as tab-separated text; every other type is parsed as
            // DIF.
            if (nType == (Int32)PBConstants.PBNDWSaveAsType.PBN_Tab)
                ParseDataWindowDataFile(szDataFile);
            else
            {
                difData = new DataInterchangeFormat(szDataFile);
                difData.parseDIFFile();
            }
            
            if (FtDebug.DEBUG) debug.Debug("Data Parsed from the tempfile");

            File.Delete(szDataFile);
            File.Delete(strTmpDir);

            if (FtDebug.DEBUG) debug.Debug("Temp files deleted...." + szDataFile + ", " + strTmpDir);

            // For DIF, the row count comes from the parser and includes the label row.
            if (nType == (Int32)PBConstants.PBNDWSaveAsType.PBN_Tab)
                nRowCount = Data.Count;
            else
                nRowCount = difData.getRowCount();


            // The column count is set only when rows exist; for tab files it is the field count of
            // the first line.
            if (nRowCount > 0)
                if (nType == (Int32)PBConstants.PBNDWSaveAsType.PBN_Tab)
                    nColCount = ((String[])Data[0]).Length;
                else
                    nColCount = difData.getColCount();


            // For DIF, Data is replaced by the parser's list, with the labels first.
            if (nType != (Int32)PBConstants.PBNDWSaveAsType.PBN_Tab)
                Data = difData.getParsedData();
        }

        /// <summary>
        /// Resets Data and adds one array per line, split on tabs; an empty line gives an array
        /// holding one empty string. Errors are logged only in debug builds, and the lines read
        /// before the error stay in Data.
        /// </summary>
        private void ParseDataWindowDataFile(string szDataFile)
        {
            Data = new ArrayList();

            try
            {
                using (StreamReader source = new StreamReader(szDataFile))
                {
                    string stData;
                    string[] sData;
                    while ((stData = source.ReadLine()) != null)
                    {
                        sData = stData.Split('\t');
                        Data.Add(sData);
                    }
                    source.Close();
                }
            }
            catch (Exception e)
            {
                if (FtDebug.DEBUG) debug.Debug("Error reading Datafile: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns a fresh array with exactly nColCount cells. Short rows are padded with empty
        /// strings and longer rows are cut off, and null is returned for an index at or past the
        /// row count.
        /// </summary>
        public string[] getDataWindowRow(int nIndex)
        {
            if(FtDebug.DEBUG) debug.debug("GetDataWindowRow called for:: " + nIndex);
            if (nIndex >= nRowCount)
                return null;
  
            string[] rowData = new string[nColCount]; 
            int len = ((String[])Data[nIndex]).Length;
            debug.debug("Cols in row " + nIndex + " : " + len);

            for (int i = 0; i < nColCount; i++)
            {
                if (i < len)
                    rowData[i] = ((String[])Data[nIndex])[i];
                else
                {
                    if(FtDebug.DEBUG) debug.debug("Inserting empty string in row " + nIndex + " for Col " + i );
                    rowData[i] = "";
                }
            }

            return rowData;            
        }

        /// <summary>
        /// Returns the last column of the given row, or an empty string for a null row.
        /// </summary>
        public string getRowValue(string[] rowValues)
        {
            if (rowValues == null)
                return "";

            return rowValues[nColCount - 1];
            
        }

        /// <summary>
        /// Returns the first row whose value in the named column equals rowName. It returns -1 for
        /// an unknown column or for no match. Row 0 is searched too, so passing the column's own
        /// name returns 0.
        /// </summary>
        public int getDataWindowRowIndex(string colName, string rowName)
        {
            if (FtDebug.DEBUG) debug.Debug("ColName = " + colName +" RowName = " + rowName);
            
            int nTargetRow = -1;
            int i = 0;

            string[] targetCol = getDataWindowColumn(colName);
            if (targetCol == null)
                return nTargetRow;

            for (i = 0; i < nRowCount; i++)
            {
                debug.Debug("Compare " + rowName + " targetCol[" + i + "] = " + targetCol[i]);

                if (targetCol[i].Equals(rowName))
                {
                    nTargetRow = i;
                    break;
                }
            }

            return nTargetRow;
        }

        /// <summary>
        /// Finds the column by an exact, case-sensitive match in row 0 and returns that column's
        /// value for every row, header included at index 0. A row too short for the column gives an
        /// empty string, and an unknown name gives null.
        /// </summary>
        public string[] getDataWindowColumn(string columnName)
        {
            string[] colNames = getDataWindowRow(0);
            int nColNumber = -1;

            for (int i = 0; i < nColCount; i++)
            {
                if (colNames[i].Equals(columnName))
                {
                    nColNumber = i;
                    break;
                }
            }

            if (nColNumber == -1)
            {
                if (FtDebug.DEBUG) debug.Debug("Invalid ColumnName");
                return null;
            }

            string[] retValues = new string[nRowCount];

            for (int i = 0; i < nRowCount; i++)
                retValues[i] = nColNumber < ((string[])Data[i]).Length ? ((string[])Data[i])[nColNumber] : "";

            return retValues;


        }

        /// <summary>
        /// Uses the same exact match against row 0 as getDataWindowColumn but does not build the
        /// column.
        /// </summary>
        public bool columnExists(string columnName)
        {
            string[] colNames = getDataWindowRow(0);
            for (int i = 0; i < nColCount; i++)
            {
                if (colNames[i].Equals(columnName))
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Returns null when the column index is at or past the column count, or when the row is
        /// out of range.
        /// </summary>
        public string GetCellData(int nRow, int nCol)
        {
            if(nCol >= nColCount)
                return null;

            string[] rowValues = getDataWindowRow(nRow);
            if (rowValues == null)
                return null;
            return rowValues[nCol];
        }

        /// <summary>
        /// Reads Data directly; a line shorter than the matched column index gives an empty
        /// string, as getDataWindowRow pads.
        /// </summary>
        public string GetCellData(string columnName, int nRowNumber)
        {
            // Returns null for a row past the end or for a name not found in row 0; if several
            // columns share the name, the first one wins.
            if (nRowNumber >= nRowCount)
                return null;

            string[] colNames = getDataWindowRow(0);

            for (int i = 0; i < nColCount; i++)
            {
                if (colNames[i].Equals(columnName))
                    return i < ((string[])Data[nRowNumber]).Length ? ((string[])Data[nRowNumber])[i] : "";
            }

            return null;
        }

        /// <summary>
        /// The DataWindow handle, used for the save calls and in the temp file names.
        /// </summary>
        private IntPtr hWnd;

        private ArrayList Data;
        /// <summary>
        /// Names of the child DataWindows; each element's ToString value is passed to the child
        /// save call and used in the file name.
        /// </summary>
        private ArrayList childDataWindows;
        private int nRowCount;
        private int nColCount;

        private static FtDebug debug = new FtDebug("DataWindowData");
    }
}
