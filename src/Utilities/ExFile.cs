/*
 * Static text file helpers shaped like System.IO.File's, but each opens the stream allowing shared
 * read and write, then locks the current byte range while it reads or writes. Every overload
 * without an encoding uses UTF-8. The overloads taking a Boolean write to a sibling file with a
 * .bak extension first and then move it over the target. Exceptions are caught and rethrown to the
 * caller.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Utilities
{
    public class ExFile
    {
        #region ReadAllText
        public static String ReadAllText(String file)
        {
            return ReadAllText(file, Encoding.UTF8);
        }

        public static String ReadAllText(String file, Encoding encoding)
        {
            String data = String.Empty;
            try {
                // The stream requests read-write access, so the file must be writable even though
                // it is only read.
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)) {
                    // The lock covers the file's length at open time, blocking other processes
                    // from those bytes until the stream is disposed.
                    fs.Lock(0, fs.Length);
                    using (TextReader tr = new StreamReader(fs, encoding)) {
                        data = tr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return data;
        }
        #endregion

        #region ReadAllLines
        public static String[] ReadAllLines(String file)
        {
            return ReadAllLines(file, Encoding.UTF8);
        }

        public static String[] ReadAllLines(String file, Encoding encoding)
        {
            // Lines gather in an ArrayList and become a string array at the end; an empty file
            // yields an empty array.
            var array = new ArrayList();
            try {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)) {
                    fs.Lock(0, fs.Length);
                    using (TextReader tr = new StreamReader(fs, encoding)) {
                        String line = String.Empty;
                        while ((line = tr.ReadLine()) != null) {
                            array.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return (String[])array.ToArray(typeof(String));
        }

        /// <summary>
        /// Returns the same lines as ReadAllLines, but grows the array by one slot per line with
        /// Array.Resize, copying it each time.
        /// </summary>
        public static String[] _ReadAllLines(String file, Encoding encoding)
        {
            var contents = new String[] { };
            try {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)) {
                    fs.Lock(0, fs.Length);
                    using (TextReader tr = new StreamReader(fs, encoding)) {
                        String line = String.Empty;
                        Int32 num = 0;
                        while ((line = tr.ReadLine()) != null) {
                            Array.Resize(ref contents, num + 1);
                            contents[num] = line;
                            num++;
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            return contents;
        }
        #endregion

        #region WriteAllText
        public static void WriteAllText(String file, String contents)
        {
            WriteAllText(file, contents, Encoding.UTF8);
        }

        public static void WriteAllText(String file, String contents, Encoding encoding, Boolean backup)
        {
            // For "C:\data\Config.txt" the text first goes to "C:\data\Config.bak", overwriting
            // any file of that name, so a failed write leaves the original untouched.
            String tmp = Path.ChangeExtension(file, ".bak");
            WriteAllText(tmp, contents, encoding);
            // File.Move fails when the destination exists, so the original is deleted first;
            // between the two calls only the .bak copy holds the data.
            if (File.Exists(file)) File.Delete(file);
            File.Move(tmp, file);
        }

        public static void WriteAllText(String file, String contents, Encoding encoding)
        {
            try {
                // OpenOrCreate keeps existing bytes, so SetLength(0) below clears them; without
                // it, shorter text would leave the tail of the old content.
                using (var fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite)) {
                    // The lock spans the old length, taken before truncation.
                    fs.Lock(0, fs.Length);
                    fs.SetLength(0);
                    using (TextWriter tw = new StreamWriter(fs, encoding)) {
                        tw.Write(contents);
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        #endregion

        #region WriteAllLines
        public static void WriteAllLines(String file, String[] contents)
        {
            WriteAllLines(file, contents, Encoding.UTF8);
        }

        public static void WriteAllLines(String file, String[] contents, Encoding encoding, Boolean backup)
        {
            // Same temporary-file sequence as the text version: write the .bak sibling, delete the
            // target, then move the sibling into place.
            String tmp = Path.ChangeExtension(file, ".bak");
            WriteAllLines(tmp, contents, encoding);
            if (File.Exists(file)) File.Delete(file);
            File.Move(tmp, file);
        }

        public static void WriteAllLines(String file, String[] contents, Encoding encoding)
        {
            try {
                using (var fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite)) {
                    fs.Lock(0, fs.Length);
                    fs.SetLength(0);
                    using (TextWriter tw = new StreamWriter(fs, encoding)) {
                        // WriteLine ends every line with a newline, the last included; an empty
                        // array leaves an empty file.
                        foreach (String line in contents) {
                            tw.WriteLine(line);
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        #endregion

        #region AppendAllText
        public static void AppendAllText(String file, String contents)
        {
            AppendAllText(file, contents, Encoding.UTF8);
        }

        public static void AppendAllText(String file, String contents, Encoding encoding)
        {
            try {
                // OpenOrCreate creates a missing file, so appending to a new path simply writes
                // it.
                using (var fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite)) {
                    fs.Lock(0, fs.Length);
                    // The position moves to the end before the StreamWriter is created; a writer
                    // opened on a stream not at position 0 skips the encoding preamble, so no
                    // second byte-order mark lands mid-file.
                    fs.Position = fs.Length;
                    using (TextWriter tw = new StreamWriter(fs, encoding)) {
                        tw.Write(contents);
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        #endregion

        #region AppendAllLines
        public static void AppendAllLines(String file, String[] contents)
        {
            AppendAllLines(file, contents, Encoding.UTF8);
        }

        public static void AppendAllLines(String file, String[] contents, Encoding encoding)
        {
            try {
                using (var fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite)) {
                    fs.Lock(0, fs.Length);
                    // Same ordering as AppendAllText: seek to the end first, then create the
                    // writer, so no preamble is inserted.
                    fs.Position = fs.Length;
                    using (TextWriter tw = new StreamWriter(fs, encoding)) {
                        foreach (String line in contents) {
                            tw.WriteLine(line);
                        }
                    }
                }
            }
            catch (Exception ex) {
                throw ex;
            }
        }
        #endregion
    }
}
