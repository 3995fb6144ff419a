/*
 * Holds the log analyzer's options and saves them to, or loads them from, an XML settings file
 * through the ObjectStore reader and writer. Load calls ReadObject and Save calls WriteObject, and
 * both then call FillLists. FillLists rebuilds the directory, include and exclude lists from their
 * delimited string settings. Those lists are derived rather than stored, so they stay empty until
 * Load or Save has run once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace LogAnalyzer
{
    public class Settings : Utils.ObjectStore.Persistent
    {
        /// <summary>
        /// Relative name, so the ObjectStore reader and writer receive it without a directory.
        /// </summary>
        private string _fileName = "LogAnalyzerSettings.xml";
        private string _behaviorXmlInputPath = "c:\\Seldalor\\VisualLaserMarker\\Xml";
        private LiveListeMode _liveListenMode;
        private bool _associateLogFiles; // associate .log files with this application or not
        private bool _liveListenStart;
        /// <summary>
        /// Persisted as text rather than as an int; see ReadObject and WriteObject.
        /// </summary>
        private int _updateDelay = 1000;
        private string _loggingDirectory = "c:\\Seldalor\\RCU\\bin";
        private string _inputLoggingDirectories = "c:\\Seldalor\\RCU\\bin";
        private string _fileContains = "rcu";
        private string _fileExclude = "";
        private int _numMax = 3;
        private int _selectedFilter;
        /// <summary>
        /// These three lists are rebuilt by FillLists from FileExclude, FileContains and
        /// InputLoggingDirectories. Edits made directly to them are lost at the next Load or Save.
        /// </summary>
        private List<string> _colExcludeList = new List<string>();
        private List<string> _colIncludeList = new List<string>();
        private List<string> _colLogDirectories = new List<string>();
        /// <summary>
        /// Neither ReadObject nor WriteObject touches this filter, so it is not persisted by this
        /// class.
        /// </summary>
        private WildCards _cardsLineFilter = new WildCards();

        public string BehaviorXmlInputPath
        {
            get { return _behaviorXmlInputPath; }
            set { _behaviorXmlInputPath = value; }
        }

        public LiveListeMode LiveListenMode
        {
            get { return _liveListenMode; }
            set { _liveListenMode = value; }
        }

        public bool AssociateLogFiles
        {
            get { return _associateLogFiles; }
            set { _associateLogFiles = value; }
        }

        public bool LiveListenStart
        {
            get { return _liveListenStart; }
            set { _liveListenStart = value; }
        }

        public int UpdateDelay
        {
            get { return _updateDelay; }
            set { _updateDelay = value; }
        }

        public string LoggingDirectory
        {
            get { return _loggingDirectory; }
            set { _loggingDirectory = value; }
        }

        public string InputLoggingDirectories
        {
            get { return _inputLoggingDirectories; }
            set { _inputLoggingDirectories = value; }
        }

        public string FileContains
        {
            get { return _fileContains; }
            set { _fileContains = value; }
        }

        public string FileExclude
        {
            get { return _fileExclude; }
            set { _fileExclude = value; }
        }

        public int NumMax
        {
            get { return _numMax; }
            set { _numMax = value; }
        }

        public int SelectedFilter
        {
            get { return _selectedFilter; }
            set { _selectedFilter = value; }
        }

        public List<string> ExcludeList
        {
            get { return _colExcludeList; }
            set { _colExcludeList = value; }
        }

        public List<string> IncludeList
        {
            get { return _colIncludeList; }
            set { _colIncludeList = value; }
        }

        public List<string> LogDirectories
        {
            get { return _colLogDirectories; }
            set { _colLogDirectories = value; }
        }

        public WildCards CardsLineFilter
        {
            get { return _cardsLineFilter; }
            set { _cardsLineFilter = value; }
        }

        /// <summary>
        /// Writes every persisted field and closes the file. It then refreshes the derived lists,
        /// so they match string settings that were edited since the last Load.
        /// </summary>
        public void Save()
        {
            var oout = new Utils.ObjectStore.XML_ObjectOutput(_fileName);
            WriteObject(oout);
            oout.Close();
            FillLists();
        }

        /// <summary>
        /// ReadObject swallows errors per field, so the catch mainly sees failures from opening or
        /// closing the file. On failure FillLists is skipped and the lists keep their previous
        /// contents, which are empty at startup.
        /// </summary>
        public void Load()
        {
            try
            {
                var oin = new Utils.ObjectStore.XML_ObjectInput(_fileName);
                ReadObject(oin);
                oin.Close();
                FillLists();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(_fileName + " can't be loaded, please make sure this settings file exists!", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clearing first keeps repeated Load or Save calls from adding duplicate entries.
        /// </summary>
        private void FillLists()
        {
            // string  arrays to List
            _colLogDirectories.Clear();
            _colIncludeList.Clear();
            _colExcludeList.Clear();

            // Both ';' and ',' act as separators, and empty pieces are dropped. For example,
            // "a;b,,c" becomes [a, b, c], and an empty string yields an empty list.
            var colHelper = InputLoggingDirectories.Split(";,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            colHelper.ForEach(p => _colLogDirectories.Add(p));

            colHelper = FileContains.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            colHelper.ForEach(p => _colIncludeList.Add(p));

            colHelper = FileExclude.Split(";,".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
            colHelper.ForEach(p => _colExcludeList.Add(p));

        }

        #region Persistent_Members
        /// <summary>
        /// Each field has its own try block, so a missing or mistyped field leaves that property at
        /// its current value. The other fields still load.
        /// </summary>
        public void ReadObject(Utils.ObjectStore.ObjectInput oin)
        {
            try
            {
                // Written as an int in WriteObject and cast back to the enum here. If the cast
                // fails, the current mode is kept.
                LiveListenMode = (LiveListeMode)oin.ReadField("LiveListenMode");
            }
            catch { }
            try
            {
                BehaviorXmlInputPath = (string)oin.ReadField("BehaviorXmlInputPath");
            }
            catch { }
            try
            {
                AssociateLogFiles = (bool)oin.ReadField("AssociateLogFiles");
            }
            catch { }
            try
            {
                LiveListenStart = (bool)oin.ReadField("LiveListenStart");
            }
            catch { }
            try
            {
                LoggingDirectory = (string)oin.ReadField("LoggingDirectory");
            }
            catch { }
            try
            {
                // Stored as a string, so it is parsed here; "1000" becomes 1000. Convert.ToInt32
                // returns 0 for a null string, so a null field sets the delay to 0.
                UpdateDelay = Convert.ToInt32((string)oin.ReadField("UpdateDelay"));
            }
            catch { }
            try
            {
                FileContains = (string)oin.ReadField("FileContains");
            }
            catch { }
            try
            {
                FileExclude = (string)oin.ReadField("FileExclude");
            }
            catch { }
            try
            {
                // These direct (int) casts succeed only if ReadField returns a boxed int.
                // Otherwise the catch keeps the current value.
                NumMax = (int)oin.ReadField("NumMax");
            }
            catch { }
            try
            {
                SelectedFilter = (int)oin.ReadField("SelectedFilter");
            }
            catch { }
            try
            {
                InputLoggingDirectories = (string)oin.ReadField("InputLoggingDirectories");
            }
            catch { }
        }

        /// <summary>
        /// Writes 11 fields, and each name must match the one ReadObject reads, or that field falls
        /// back to its default on load. The derived lists and CardsLineFilter are not written.
        /// </summary>
        public void WriteObject(Utils.ObjectStore.ObjectOutput oout)
        {
            oout.WriteField("BehaviorXmlInputPath", BehaviorXmlInputPath);
            oout.WriteField("AssociateLogFiles", AssociateLogFiles);
            oout.WriteField("LiveListenStart", LiveListenStart);
            oout.WriteField("LoggingDirectory", LoggingDirectory);
            oout.WriteField("LiveListenMode", (int)LiveListenMode);
            // Converted to text to match the Convert.ToInt32 parse in ReadObject.
            oout.WriteField("UpdateDelay", Convert.ToString(UpdateDelay));
            oout.WriteField("FileContains", FileContains);
            oout.WriteField("FileExclude", FileExclude);
            oout.WriteField("NumMax", NumMax);
            oout.WriteField("SelectedFilter", SelectedFilter);
            oout.WriteField("InputLoggingDirectories", InputLoggingDirectories);
        }
        #endregion
    }
}
