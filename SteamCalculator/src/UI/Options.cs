/*
 * Saves and restores the user's units-of-measure choice, Globals.CurrentUMSystemID, as a one-line
 * text file in per-user isolated storage for this assembly. Both methods swallow every I/O or
 * parse error, so a missing or unreadable file leaves the current setting unchanged.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace SteamCalculator.UI
{
    class Options
    {
        private const string USER_OPTIONS_FILE = "SteamCalculator_20UserOptions.dat";

        public static void ReadUserOptions()
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly();

            try
            {
                // GetFileNames with the exact file name returns one match when the file exists and
                // none otherwise.
                if (store.GetFileNames(USER_OPTIONS_FILE).GetLength(0) != 0)
                {
                    IsolatedStorageFileStream myFile = new IsolatedStorageFileStream(USER_OPTIONS_FILE, FileMode.Open, store);
                    StreamReader myReader = null;

                    try
                    {
                        myReader = new StreamReader(myFile);
                        // For an empty file ReadLine returns null, which Convert.ToInt32 turns
                        // into 0; text such as "abc" throws and leaves the setting unchanged.
                        Globals.CurrentUMSystemID = Convert.ToInt32(myReader.ReadLine());
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        myReader.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void WriteUserOptions()
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly();
            try
            {
                if (store.GetFileNames(USER_OPTIONS_FILE).GetLength(0) != 0)
                {
                    // The old file is deleted first because FileMode.CreateNew below fails when
                    // the file already exists.
                    store.DeleteFile(USER_OPTIONS_FILE);
                }
            }
            catch
            {
            }

            StreamWriter myWriter = null;
            try
            {
                IsolatedStorageFileStream myFile = new IsolatedStorageFileStream(USER_OPTIONS_FILE, FileMode.CreateNew, store);
                myWriter = new StreamWriter(myFile);
                // Written as a decimal integer on its own line, the format that ReadUserOptions
                // reads back.
                myWriter.WriteLine(Globals.CurrentUMSystemID.ToString());

            }
            catch (Exception)
            {
            }
            finally
            {
                // Closing the writer also flushes and closes the underlying isolated storage
                // stream.
                if (myWriter != null) myWriter.Close();
            }
        }
    }
}
