/*
 * Reads comma-separated rows from a file. CsvParser opens a StreamReader on the path, and the
 * nested CsvStream reads characters from a 4096-character buffer and splits them into fields.
 * GetNextItem returns a field, or null at the end of a row, and GetNextRow collects fields until
 * that null. A field wrapped in double or single quotes keeps its commas and line breaks, and a
 * doubled double quote inside it gives one quote. Reset opens the file again from the start.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

namespace velnelio.UI
{
	public class CsvParser: Parser {
		private StreamReader sr;
		private CsvStream csvStrm;
		private string fileName;

		//class contructor
		public CsvParser(string fName) {
			fileName = fName;
			Reset();
		}

		public override void  Reset() {
			if (fileName != null) {
				sr = new StreamReader(fileName);
				csvStrm = new CsvStream(sr); 
			}
		}

		public override string[] GetNextRow() {
			return csvStrm.GetNextRow();
		}

		public override void Close() {
			csvStrm.Close();
		}

		private class CsvStream: IDisposable {
			private TextReader stream;
			private bool EOS;
			private bool EOL;
			private int pos;
			private int length;
			private char[] buffer = new char[4096];

			//class constructor
			public CsvStream(TextReader s) {
				this.stream = s;
			}

			public string[] GetNextRow() {
				ArrayList row = new ArrayList();
				while (true) {
					string item = GetNextItem();
					if (item == null) {
						// Row is complete
						if (row.Count == 0) {
							// A null here means the end of the stream with no fields, which
							// signals that there are no more rows.
							return null;
						}
						// A trailing empty field is dropped, so "a,b," gives two fields. A blank
						// line gives a single empty field, which is dropped, and reading moves on
						// to the next line.
						if (row[row.Count - 1].ToString() == String.Empty) {
							row.RemoveAt(row.Count - 1);
						}
						if (row.Count == 0) {
							continue;
						}
						return (string[])row.ToArray(typeof(string));
					} else {
						row.Add(item);;
					}
				}
			}

			public void Close() {
				if (stream != null) {
					this.Dispose();
				}
			}

			public string GetNextItem() {
				// The EOL flag makes the call after a line break return null, which ends the row.
				if (this.EOL) {
					this.EOL = false;
					return null;
				}
				bool inQuote = false;
				bool trimLeadingSpace = true;
				bool endQuote = false;
				char quoteChar = '"';
				StringBuilder item = new StringBuilder();

				while (true) {
					char c = GetNextChar(true);
					if (this.EOS) {
						if (item.Length > 0) {
							return item.ToString();
						} else {
							return null;
						}
					}
					if ((endQuote || !inQuote) && c == ',') {
						return item.ToString();
					}

					if ((trimLeadingSpace || endQuote || !inQuote) && (c == '\n' || c == '\r')) {
						this.EOL = true;
						// A CR followed by LF is consumed as a single line break.
						if (c == '\r' && GetNextChar(false) == '\n') {
							GetNextChar(true);
						}
						return item.ToString();
					}
					if (trimLeadingSpace && c == ' ') {
						continue;
					}


					if (trimLeadingSpace && (c == '"' || c == '\'')) {
						inQuote = true;
						quoteChar = c;
						trimLeadingSpace = false;
						continue;
					}
					
					if (trimLeadingSpace) {
						trimLeadingSpace = false;
						item.Append(c);
						continue;
					} else if (c == quoteChar) {
						if (inQuote) {
							// Inside quotes, two double quotes in a row append one quote and do
							// not end the field.
							if (GetNextChar(false) == '"') {
								item.Append(GetNextChar(true));
							} else {
								endQuote = true;
							}
							continue;
						}
					}
					item.Append(c);
				}
			}

			public char GetNextChar(bool eat) {

				// The buffer is refilled once it is used up. A read of zero characters marks the
				// end of the stream.
				if (this.pos >= this.length) {
					this.length = this.stream.ReadBlock(this.buffer, 0, this.buffer.Length);
					if (this.length == 0) {
						this.EOS = true;
						return '\0';
					}
					this.pos = 0;
				}
				if (eat) {
					return this.buffer[this.pos++];
				} else {
					return this.buffer[this.pos];
				}
			}

			public void Dispose() {
				if (this.stream != null) {
					stream.Close();
					stream.Dispose();
					stream = null;
				}
			}

		}
	}
}
