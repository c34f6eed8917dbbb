using System;
using System.IO;
using System.Windows.Forms;

namespace Gimmick
{
    /// <summary>
    /// Keeps the ROM body without its 16-byte iNES header, plus the file path, so the body can be
    /// written back.
    /// </summary>
    class ROM
    {
        private const int _headerSize = 16;
        /// <summary>
        /// A file is accepted only at exactly 16 + 393216 = 393232 bytes.
        /// </summary>
        private const int _romSize = 393216; // size with header removed, which is all we need

        private byte[] _romStore;
        private string _romPath;

        #region get / set

        public byte[] ROMStore { get { return _romStore; } set { _romStore = value; } }

        #endregion

        /// <summary>
        /// Open a ROM (.nes)
        /// </summary>
        /// <returns>Returns true if a file was opened, false on not. It expects that if no file has been opened, that there should be no changes to the app state</returns>
        public bool OpenROM()
        {
            // open file dialog, expecting a .nes rom
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "NES ROMs (*.nes)|*.nes| All Files (*.*)|*.*";
            ofd.ShowDialog();

            return OpenROM(ofd.FileName);
        }

        /// <summary>
        /// Open the ROM file the dialog picked. Nothing changes unless the file is accepted.
        /// </summary>
        public bool OpenROM(string fileName)
        {
            // FileName stays empty when the dialog is cancelled.
            if (fileName != "")
            {
                // open file
                try
                {
                    // Only access errors and bad headers are caught here; other I/O exceptions
                    // propagate to the caller.
                    byte[] romStore = File.ReadAllBytes(fileName);

                    // check for header
                    if (General.StringSearch("NES", romStore, 0) == 0 && romStore.Length == _romSize + _headerSize)
                    {
                        // remove header
                        Array.Copy(romStore, _headerSize, romStore, 0, _romSize);
                        // Array.Copy handles the overlapping shift correctly, and the resize then
                        // drops the 16 bytes left over at the end.
                        Array.Resize<byte>(ref romStore, _romSize);
                        _romStore = romStore;
                        // save path for saving after
                        _romPath = fileName;
                        return true;
                    }
                    else
                    {
                        // handle bad/incorrect file types or header
                        throw new BadINESHeaderException();
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    MessageBox.Show(Properties.Resources.ROMNotAccessable, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                catch (BadINESHeaderException)
                {
                    MessageBox.Show(Properties.Resources.ROMBadHeader, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Save the current ROM to path. Assumes that a ROM has been OPENED before hand and the header still is present
        /// </summary>
        public void SaveROM()
        {
            try
            {
                // FileMode.Open does not truncate, so the existing header bytes stay and only the
                // body after them is overwritten. A missing file is not made anew.
                using (FileStream fs = new FileStream(_romPath, FileMode.Open, FileAccess.Write))
                {
                    fs.Seek(_headerSize, SeekOrigin.Begin);
                    fs.Write(_romStore, 0, _romSize);
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("ROM is no longer accessible?", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (FileNotFoundException)
            {
                MessageBox.Show("The ROM has been renamed, deleted or moved", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// Thrown and caught inside OpenROM to route a bad file to the header error message.
    /// </summary>
    class BadINESHeaderException : Exception
    {
        public BadINESHeaderException() { }
    }
}
