using System;
using System.Collections;
using System.IO;
using MelleVan.Ft.Domain.PBWin32;
using Xunit;

namespace Tests.PBWin32
{
	/// <summary>The parser writes to the console, which the tests redirect for the whole process: they run alone.</summary>
	[CollectionDefinition("Console", DisableParallelization = true)]
	public class ConsoleCollection { }

	/// <summary>
	/// Reading a DataWindow export saved as DIF, as DataWindowData.RetrieveData does it: a
	/// DataInterchangeFormat over the file, parseDIFFile, then the counts and the parsed rows.
	/// </summary>
	[Collection("Console")]
	public class DataInterchangeFormatTests
	{
		private static readonly string[] Header =
		{
			"TABLE", "0,1", "\"\"", "VECTORS", "0,4", "\"\"", "TUPLES", "0,2", "\"\"",
			"LABEL", "1,0", "\"id\"", "LABEL", "2,0", "\"name\"", "LABEL", "3,0", "\"price\"", "LABEL", "4,0", "\"active\"",
			"DATA", "0,0", "\"\""
		};

		/// <summary>Parses a file of the given lines; <paramref name="console"/> is what the parser wrote to the console.</summary>
		private static DataInterchangeFormat Parse(out string console, params string[][] lines)
		{
			string path = Path.GetTempFileName();
			StringWriter written = new StringWriter();
			TextWriter previous = Console.Out;
			try
			{
				File.WriteAllLines(path, Array.ConvertAll(lines, part => string.Join("\n", part)));
				Console.SetOut(written);
				DataInterchangeFormat dif = new DataInterchangeFormat(path);
				dif.parseDIFFile();
				return dif;
			}
			finally
			{
				Console.SetOut(previous);
				File.Delete(path);
				console = written.ToString();
			}
		}

		[Fact]
		public void ReadsLabelsRowsNumbersStringsAndLogicalValues()
		{
			string console;
			DataInterchangeFormat dif = Parse(out console, Header, new[]
			{
				"-1,0", "BOT", "0,1", "V", "1,0", "\"Anna \"\"A\"\"\"", "0,3,5", "V", "0,1", "TRUE",
				"-1,0", "BOT", "0,2", "V", "1,0", "\"two", "lines\"", "0,0", "NA", "0,0", "FALSE",
				"-1,0", "EOD"
			});

			Assert.Equal(3, dif.getRowCount());
			Assert.Equal(4, dif.getColCount());
			ArrayList rows = dif.getParsedData();
			Assert.Equal(3, rows.Count);
			Assert.Equal(new[] { "id", "name", "price", "active" }, (string[])rows[0]);
			Assert.Equal(new[] { "1", "Anna \"A\"", "3,5", "true" }, (string[])rows[1]);
			Assert.Equal(new[] { "2", "two\nlines", "", "false" }, (string[])rows[2]);
			Assert.Equal("", console);
		}

		[Fact]
		public void ReportsBadHeadersAndKeepsRowsBeforeBadData()
		{
			// An unknown header keyword: the header pass reports it, the data pass refuses the file.
			string[] badHeader = (string[])Header.Clone();
			badHeader[3] = "COMMENT";
			string console = null;
			Assert.Throws<IllegalDIFFileException>(() => Parse(out console, badHeader));
			Assert.Contains("IllegalDIFIdentifierException", console);

			// A string cell without its opening quote: reported, the rows before it are kept.
			DataInterchangeFormat dif = Parse(out console, Header, new[]
			{
				"-1,0", "BOT", "0,1", "V", "1,0", "\"Anna\"", "0,3", "V", "0,1", "TRUE",
				"-1,0", "BOT", "0,2", "V", "1,0", "Bob\"", "-1,0", "EOD"
			});
			Assert.Contains("IllegalDIFFileException: Expected string to start with a double quote", console);
			ArrayList rows = dif.getParsedData();
			Assert.Equal(2, rows.Count);
			Assert.Equal(new[] { "1", "Anna", "3", "true" }, (string[])rows[1]);

			// A cell of an unknown kind ends the data pass the same way.
			dif = Parse(out console, Header, new[] { "-1,0", "BOT", "2,0", "x", "-1,0", "EOD" });
			Assert.Contains("expected a string starting with either 0,1 or -1", console);
			Assert.Single(dif.getParsedData());
		}
	}
}
