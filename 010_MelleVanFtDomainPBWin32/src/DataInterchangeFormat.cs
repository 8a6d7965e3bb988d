/*
 * Parses a DIF (Data Interchange Format) file on disk into a list of string arrays. The
 * constructor opens a reader on the file, and parseDIFFile then runs the header pass, then the
 * data pass, then closes the reader. Both passes share the reader's position and the
 * m_bHeaderSection flag, which the header pass clears when it reaches DATA. The header pass builds
 * the column-label array and the row and column counts. The data pass then appends one array per
 * row, so element 0 of the result holds the labels and the data rows follow it.
 */
using System;
using System.IO;
using MelleVan.Ft.Util;
using System.Collections;
using MelleVan.Ft.PowerBuilder;
using MelleVan.Ft.Services;



namespace MelleVan.Ft.Domain.PBWin32
{
    public class DataInterchangeFormat
    {
        private const char     DQ = '"';
        private const char     NL = '\n';
        private const string   EMPTYSTRING = "";

        /// <summary>
        /// The reader is opened here, so a file that cannot be opened throws from the constructor
        /// before any parsing starts.
        /// </summary>
        public DataInterchangeFormat(string szDataFile)
        {
            m_bHeaderSection = true;
            m_nRowCount = 0;
            m_nColCount = 0;

            Data = new ArrayList();

            readFile = new StreamReader(szDataFile);
        }
        ~DataInterchangeFormat()
        { 
        }
        private void closeStream()
        {
            readFile.Close();
        }
        /// <summary>
        /// Skips the given number of lines; at end of file ReadLine just returns null, so skipping
        /// past the end does not throw.
        /// </summary>
        private void ignoreNextNLines(int nLineCount)
        {
            while (nLineCount-- > 0)
                getNextLine();
        }
        private string getNextLine()
        {
            string lineRead;
            lineRead = readFile.ReadLine();
            return lineRead;
        }
        /// <summary>
        /// Reads one quoted DIF string, which may span several lines, and returns it without its
        /// enclosing quotes. Characters are copied into currlineChars with j as the write index,
        /// and each line break inside the string is kept as a newline character.
        /// </summary>
        private string readString()
        {
            string lineRead = getNextLine();
            
            
            bool bflag = false;

            char[] currlineChars = new char[4096];
            int j = 0;
            // The opening quote is copied to index 0 of the buffer and is dropped later by the
            // Substring call.
            if (lineRead[0] != DQ)
            {
                throw new IllegalDIFFileException("Expected string to start with a double quote");
            }
			while (lineRead != null) 
			{
				char[] linechar = lineRead.ToCharArray();

				for(int i = 0; i < lineRead.Length; i++)
				{
					currlineChars[j]= linechar[i];
					if(linechar[i]== DQ)
						if((i+1) < lineRead.Length)
                        { if (linechar[i + 1] == DQ)//detects a "" case
						{ 
                            if (lineRead.Length == 2)//case with ""
                                return "";
							i++;
						}
						}
						else if((i+1) == lineRead.Length)
						{//detects to close DQ
							// A quote that is the last character of a line closes the string; it
							// is written into the buffer, but the break skips j++, so the final
							// Substring leaves it out.
							bflag = true;
							break;
						}
					j++;
				}
                // Without a closing quote the string continues on the next line, joined by a
                // newline character.
                if (bflag == false)
                    currlineChars[j++] = NL;
				if(bflag == true)
				{
					break;
				}
				lineRead = getNextLine();
			}
            // For the line "ab" with its quotes, the buffer holds the opening quote, a, b and the
            // closing quote with j = 3, so Substring(1, 2) gives ab.
            return new String(currlineChars).Substring(1, j-1);

        }
        /// <summary>
        /// Reads identifier lines until DATA or end of file and fills the counts and the label
        /// array. Any exception, including the ones thrown here, is written to the console and ends
        /// the pass early.
        /// </summary>
        private void parseHeaderOfDataWindowDataFile()
        {        
            try
            {
                string stmReader;
                string[] sData=new String[0];

                while (m_bHeaderSection && ((stmReader = getNextLine()) != null))
                {
                    switch (stmReader)
                    {
                        case "TABLE":
                            // TABLE is followed by a count line and a string line, and both are
                            // skipped.
                            ignoreNextNLines(2);
                            break;
                        case "LABEL":
                        {
                            stmReader = getNextLine();
                            string[] vecBegin = stmReader.Split(',');
                            // The line after LABEL starts with a 1-based column number, and the
                            // quoted line after it is stored at that number minus one, so "2,0"
                            // stores into sData[1]. Labels only land after VECTORS has sized the
                            // array.
                            sData.SetValue(readString(),(Convert.ToInt32(vecBegin[0]) -1));
                            break;
                        }
                        case "VECTORS":
                        {
                            stmReader = getNextLine();
                            string[] temp = stmReader.Split(',');
                            // The second field of the VECTORS count line is the column count:
                            // "0,4" gives 4 and a fresh label array with 4 slots.
                            m_nColCount = Convert.ToInt32(temp[1]);
                            sData = new String[m_nColCount];
                            ignoreNextNLines(1);
                            break;
                        }
                        case "TUPLES":
                        {
                            stmReader = getNextLine();
                            string[] sArrTuples = stmReader.Split(',');
                            // The TUPLES count is increased by one so it also counts the label
                            // array that is stored as the first entry of Data; "0,3" gives 4.
                            m_nRowCount = Convert.ToInt32(sArrTuples[1])+ 1;
                            ignoreNextNLines(1);
                            break;
                        }
                        case "DATA":
                        {
                            ignoreNextNLines(2);
                            // The label array becomes the first element of Data, and clearing the
                            // flag ends the header loop and permits the data pass.
                            Data.Add(sData);
                            m_bHeaderSection= false;
                            
                            break;
                        }
                        default :
                        {
                            // After this exception is caught below, the flag is still true, so the
                            // data pass then throws its own exception.
                            throw new IllegalDIFIdentifierException("Invalid Identifier in Header section of datafile");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Error reading Datafile: " + e.ToString());
            }
        }        
        /// <summary>
        /// Reads type/value line pairs until EOD or end of file. Each row is collected into sData,
        /// and rowcount serves as the index of the next cell within the current row.
        /// </summary>
        private void parseDataOfDataWindowDataFile()
        {
            // This check sits outside the try, so its exception reaches the caller of
            // parseDIFFile.
            if (m_bHeaderSection)
                throw new IllegalDIFFileException("Error reading Datafile: ");
          
            try
            {                
                string stmReader;
                string stmReader2;
                string[] sData= new string[0];

                // nrows counts the BOT markers seen so far and decides whether a finished row
                // exists to be stored.
                int rowcount = 0, nrows=0;

                bool fEOD=false;

                while (!fEOD && ((stmReader = getNextLine()) != null))
                {
                    string[] sTypeValue = stmReader.Split(',');
                    stmReader2 = stmReader;
                    switch (sTypeValue[0])
                    {
                        // A -1 type line is a special marker, and the line after it must be BOT
                        // (begin of tuple) or EOD (end of data).
                        case "-1":
                        {
                            stmReader = getNextLine();
                            // A row is stored only when the next BOT or EOD arrives, and only once
                            // a BOT has been seen, so the empty array used before the first BOT is
                            // never stored.
                            if (nrows > 0)
                                Data.Add(sData);

                            sData = new String[m_nColCount];
                            switch (stmReader)
                            {
                                case "BOT":
                                {
                                    rowcount = 0;
                                    nrows++;
                                    break;
                                }
                                case "EOD":
                                {
                                    fEOD = true;
                                    break;
                                }                            	
                                default :
                                {
                                    throw new IllegalDIFFileException("Unexpected token in the data part of DIF file: expected either EOD or BOT");	                                    
                                }
                            }
                            break;
                        }
                        case "0":
                            stmReader = getNextLine();
                            switch (stmReader)
                            {
                                case "V":
                                {
                                    // A numeric value arrives as "0,value" with V on the next
                                    // line. With more than two comma fields, as in "0,3,5",
                                    // everything after the first comma ("3,5") is kept; otherwise
                                    // the second field is kept.
                                    if (sTypeValue.Length > 2)
                                    {
                                        if (FtDebug.DEBUG) debug.debug("Found a valid numeric data with comma as a decimal symbol : " + stmReader2);
                                        string tempstring = stmReader2.Substring((stmReader2.IndexOf(",")) + 1);
                                        sData.SetValue(tempstring, rowcount++);
                                    }
                                    else
                                        sData.SetValue(sTypeValue[1],rowcount ++);
                                    break;
                                }
                                case "TRUE":
                                {
                                    // TRUE and FALSE are stored as the lowercase strings "true"
                                    // and "false".
                                    sData.SetValue("true",rowcount++);
                                    break;
                                }
                                case "FALSE":
                                {
                                    sData.SetValue("false",rowcount++);
                                    break;
                                }
                                case "NA":
                                {
                                    // NA is stored as an empty string.
                                    sData.SetValue(EMPTYSTRING,rowcount++);
                                    break;
                                }
                                case "ERROR":
                                {
                                    // ERROR stores nothing and does not advance the cell index, so
                                    // the next value takes this slot.
                                    break;
                                }                                
                                default:
                                {
                                    throw new IllegalDIFFileException("Unexpected token in the data part of DIF file: expected either EOD or BOT");
                                }
                            }
                            break;
                        case "1":
                        {
                            // A type 1 line introduces a quoted string, which readString reads and
                            // which may take several lines.
                            stmReader = readString();
                            sData.SetValue(stmReader,rowcount++);
                            break;
                        }
                        default:
                        {
                            throw new IllegalDIFFileException("Unexpected token in the data part of DIF file: expected a string starting with either 0,1 or -1");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Rows already added to Data stay there when an exception ends the pass.
                Console.Write("Error reading Datafile: " + e.ToString());
            }
        }
        /// <summary>
        /// Runs the two passes in the order they require and then closes the reader. Call it once
        /// per instance, because the reader cannot be reused.
        /// </summary>
        public void parseDIFFile()
        {
            parseHeaderOfDataWindowDataFile();
            parseDataOfDataWindowDataFile();
            closeStream();
        }
        public int getRowCount()
        {
            // Returns the TUPLES count plus one, or 0 if no TUPLES line was read.
            return m_nRowCount;
        }
        public int getColCount()
        {
            return m_nColCount;
        }
        public ArrayList getParsedData()
        {
            return Data;
        }
       
        protected static FtDebug debug = new FtDebug("DataInterchangeFormat");

        private bool m_bHeaderSection;
        private StreamReader readFile;

        private int m_nRowCount;
        private int m_nColCount;

        /// <summary>
        /// Holds the label array followed by one string array per data row; getParsedData returns
        /// this same list.
        /// </summary>
        private ArrayList Data;		
    }
}
