/*
 * Merges new lines from Updates\ControlNames.txt into Settings\ControlNames.txt. CheckControlNames
 * must run first, because it reads both files and stores the lines that UpdateControlNames
 * inserts. Called without it, MainFile is null, ToList throws, and the catch shows the error box
 * without writing the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
	{
	class MergeSettings
		{
		IEnumerable<string> InMainNotInUpdate;
		IEnumerable<string> InUpdateNotInMain;
		string[] MainFile;
		bool UpdateNeeded = false;

		internal bool CheckControlNames()
			{
			UpdateNeeded = false;
			string currentControlFile = Application.StartupPath + @"\Settings\ControlNames.txt";
			string updateControlFile = Application.StartupPath + @"\Updates\ControlNames.txt";

			// With no update file, nothing is read and false is returned.
			if (File.Exists(Application.StartupPath + @"\Updates\ControlNames.txt"))
				{
				MainFile = File.ReadAllLines(currentControlFile);
                var UpdateFile = File.ReadAllLines(updateControlFile);
				InMainNotInUpdate = MainFile.Except(UpdateFile);
				InUpdateNotInMain = UpdateFile.Except(MainFile);

				// Only lines new in the update call for a merge; lines that were dropped from the
				// update are left in the settings file.
				if(InUpdateNotInMain.Count() > 0)
					{
					UpdateNeeded = true;
					}
				}
            return UpdateNeeded;
			}
		internal void UpdateControlNames()
			{
			try
				{
				int pos = 0;
                int offset = 0;
                List<string> ReplacementList = MainFile.ToList();

                foreach (string newEntry in InUpdateNotInMain)
                    {

                    // An entry without '=' makes nEntry[1] throw, so the whole merge stops before
                    // anything is written.
                    string[] nEntry = newEntry.Split(new Char[] { '=' });

                    foreach (string entry in ReplacementList)
                        {
                        // A line matches when it shares the entry's first two '='-fields, whether
                        // or not it is commented out with //. offset counts lines before the first
                        // match and pos counts the matches. For [A=1=x, B=2=y, B=2=z, C=3=w] and
                        // new B=2=q, offset is 1 and pos is 2, so the entry goes in at index 3.
                        // With no match, offset reaches the list length and the entry is appended.
                        if (entry.StartsWith(nEntry[0] + "=" + nEntry[1] + "=") || entry.StartsWith("//" + nEntry[0] + "=" + nEntry[1] + "="))
                            {
                            pos++;
                            }
                        else if (pos == 0)
                            {
                            offset++;
                            }
                        }
                    ReplacementList.Insert(offset + pos, newEntry);
                    offset = 0;
                    pos = 0;
                    }

				// The settings file is overwritten with the merged list.
				using (StreamWriter sw = new StreamWriter(Application.StartupPath + @"\Settings\ControlNames.txt"))
					{
					for (int i = 0; i < ReplacementList.Count; i++)
						{
						sw.WriteLine(ReplacementList[i]);
						}
					}
				}
			catch(Exception e)
				{
				MessageBox.Show("Unable to upate ControlNames.txt\r\n" + e.ToString());
				}
			}
		}
	}
