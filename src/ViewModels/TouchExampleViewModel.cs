/*
 * Backs a touch-example browser built on Asserts\TouchExamplesDatas.xml, where each child of Body
 * is an example item and each child of an item is a function whose inner text is a folder path.
 * Choosing an item loads its function names and records CurrentItem; choosing a function resolves
 * its folder under defaultDetPath, collects the .h and .c files into the parallel CodeFiles and
 * CodePaths lists and shows the first file. CodeSelectCommand then shows another file by the same
 * index. IsView is collapsed when an item is chosen and made visible again by BaseBackCommand, and
 * the XML file is reread on every lookup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using WPF20201123.Common;
using WPF20201123.Models;

namespace WPF20201123.ViewModels
{

    public class TouchExampleViewModel : NotifyBase
    {
        private List<TouchItemModel> touchItemsList = new List<TouchItemModel>();
        private string currentItem;
        private string currentFunc;
        /// <summary>
        /// CodeFiles holds file names for display and codePaths the full paths; FindDirectory
        /// appends to both together, so index i in one names the file at index i in the other.
        /// </summary>
        private ObservableCollection<string> codeFiles = new ObservableCollection<string>();
        private List<string> codePaths = new List<string>();
        private string currentFile;
        private Visibility isView;
        /// <summary>
        /// Ends in a backslash so a relative folder from the XML can be appended directly.
        /// </summary>
        public string defaultDetPath = AppDomain.CurrentDomain.BaseDirectory + @"Common\src\touch\";

        private List<FuncItemModel> funcList;

        private string codeContent;
        /// <summary>
        /// Editor font size, kept by AvalonFont within 12 to 22.
        /// </summary>
        private int avalonFont = 13;

        public TouchExampleViewModel()
        {
            SelectTouchCommand = new CommandBase();
            SelectTouchCommand.DoExecute = new Action<object>(SelectTouchChanged);
            SelectTouchCommand.DoCanExecute = (o) => true;

            BaseBackCommand = new CommandBase();
            BaseBackCommand.DoExecute = new Action<object>(BaseBackChanged);
            BaseBackCommand.DoCanExecute = (o) => true;

            FontControlCommand = new CommandBase();
            FontControlCommand.DoExecute = new Action<object>(FontControlChanged);
            FontControlCommand.DoCanExecute = (o) => true;

            SelectFuncCommand = new CommandBase();
            SelectFuncCommand.DoExecute = new Action<object>(SelectFuncChanged);
            SelectFuncCommand.DoCanExecute = (o) => true;

            CodeSelectCommand = new CommandBase();
            CodeSelectCommand.DoExecute = new Action<object>(CodeSelectChanged);
            CodeSelectCommand.DoCanExecute = (o) => true;

            TouchItemsList = GetTouchItems();
            // Index 0 is read at once, so the data file must list at least one item; this also
            // sets CurrentItem to that first item.
            FuncList = GetFuncList(0);
        }

        public List<TouchItemModel> TouchItemsList
        {
            get { return touchItemsList; }
            set { touchItemsList = value; }
        }

        public string CurrentItem
        {
            get { return currentItem; }
            set { currentItem = value; DoNotify("CurrentItem"); }
        }
        public string CurrentFunc
        {
            get { return currentFunc; }
            set { currentFunc = value; DoNotify("CurrentFunc"); }
        }


        public ObservableCollection<string> CodeFiles
        {
            get { return codeFiles; }
            set { codeFiles = value; DoNotify(); }
        }
        public List<string> CodePaths
        {
            get { return codePaths; }
            set { codePaths = value; DoNotify(); }
        }
        public string CurrentFile
        {
            get { return currentFile; }
            set { currentFile = value; DoNotify(); }
        }

        public Visibility IsView
        {
            get { return isView; }
            set { isView = value; DoNotify(); }
        }
        public List<TouchItemModel> GetTouchItems()
        {
            List<TouchItemModel> touchItemsList = new List<TouchItemModel>();

            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\TouchExamplesDatas.xml", xmlReaderSettings);
            xmlDoc.Load(xmlReader);
            foreach (var v in xmlDoc.SelectSingleNode("Body").ChildNodes)
            {
                XmlElement xmlElement = (XmlElement)v;
                touchItemsList.Add(new TouchItemModel
                {
                    Name = xmlElement.GetAttribute("Name").ToString(),
                    FPPA = xmlElement.GetAttribute("FPPA").ToString(),
                    Key = xmlElement.GetAttribute("Key").ToString(),
                    IO = xmlElement.GetAttribute("IO").ToString(),
                    ROM = xmlElement.GetAttribute("ROM").ToString(),
                    RAM = xmlElement.GetAttribute("RAM").ToString(),
                    PWM = xmlElement.GetAttribute("PWM").ToString(),
                    Special = xmlElement.GetAttribute("Special").ToString(),
                    Other = xmlElement.GetAttribute("Other").ToString()
                });
            }
            xmlReader.Close();
            return touchItemsList;
        }

        public List<FuncItemModel> FuncList
        {
            get { return funcList; }
            set { funcList = value; DoNotify("FuncList"); }
        }
        public CommandBase SelectTouchCommand { get; set; }

        /// <summary>
        /// The parameter is the list index; a negative index is ignored, otherwise FuncList is
        /// reloaded for that item and IsView collapsed.
        /// </summary>
        private void SelectTouchChanged(object obj)
        {
            int serialNo = Convert.ToInt32(obj);
            if (serialNo < 0)
                return;
            FuncList = GetFuncList(serialNo);
            if (FuncList != null)
                IsView = Visibility.Collapsed;
        }

        /// <summary>
        /// Sets CurrentItem as a side effect, which SelectFuncChanged later uses to find the
        /// function's folder. Only the first element whose Name equals the item's name is read, and
        /// each of its children gives one function name; an index outside TouchItemsList throws.
        /// </summary>
        public List<FuncItemModel> GetFuncList(int serialNo)
        {
            TouchItemModel touchItemModel = TouchItemsList[serialNo];
            CurrentItem = touchItemModel.Name;
            List<FuncItemModel> funcItemsList = new List<FuncItemModel>();

            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\TouchExamplesDatas.xml", xmlReaderSettings);
            xmlDoc.Load(xmlReader);
            foreach (var v in xmlDoc.SelectSingleNode("Body").ChildNodes)
            {
                XmlElement xmlElement = (XmlElement)v;
                if (xmlElement.GetAttribute("Name").ToString() == touchItemModel.Name)
                {
                    foreach (var detail in xmlElement.ChildNodes)
                    {
                        XmlElement e = (XmlElement)detail;
                        funcItemsList.Add(new FuncItemModel
                        {
                            Name = e.GetAttribute("Name").ToString(),
                        });
                    }
                    break;
                }
            }
            xmlReader.Close();
            return funcItemsList;
        }

        public string CodeContent
        {
            get { return codeContent; }
            set { codeContent = value; DoNotify("CodeContent"); }
        }

        public CommandBase SelectFuncCommand { get; set; }
        private void SelectFuncChanged(object obj)
        {
            // Content and both file lists are emptied before the index check, so even an ignored
            // selection clears the previous files; CodePaths returns the same list FindDirectory
            // fills.
            CodeContent = "";
            CodeFiles.Clear();
            CodePaths.Clear();
            int serialNo = Convert.ToInt32(obj);
            if (serialNo < 0)
                return;
            CurrentFunc = FuncList[serialNo].Name;

            // Example: for a function element holding "key\demo1", the scan starts at
            // defaultDetPath + "key\demo1". If no element matches, GetDemoPath returns an empty
            // string and the scan covers the whole touch folder.
            string path = defaultDetPath + GetDemoPath(CurrentItem,CurrentFunc);

            FindDirectory(path, false);
            if (CodeFiles.Count > 0)
            {
                CurrentFile = CodeFiles[0];
                // Sources are read as GB2312, the simplified Chinese encoding.
                CodeContent = File.ReadAllText(CodePaths[0], Encoding.GetEncoding("GB2312"));
            }
            else
            {
                CurrentFile = "";
            }
        }


        /// <summary>
        /// Adds the .h and .c files of a folder, then recurses into each subfolder, so a folder's
        /// own files come before those of its subfolders. A missing folder returns false; each
        /// level catches its own exceptions, so a failure inside one subfolder ends only that
        /// subfolder's scan and the files already added stay in the lists.
        /// </summary>
        private bool FindDirectory(string SourcePath, bool overwriteexisting)
        {
            bool ret = false;
            try
            {
                SourcePath = SourcePath.EndsWith(@"\") ? SourcePath : SourcePath + @"\";
                if (Directory.Exists(SourcePath))
                {
                    foreach (string fileName in Directory.GetFiles(SourcePath))
                    {
                        FileInfo fileInfo = new FileInfo(fileName);
                        // Only the .h and .c extensions count, in either case.
                        string extension = fileInfo.Extension.ToLower();
                        if (extension == ".h" || extension == ".c")
                        {
                            codePaths.Add(fileName);
                            CodeFiles.Add(Path.GetFileName(fileName));
                        }
                    }
                    foreach (string drs in Directory.GetDirectories(SourcePath))
                    {
                        if (!FindDirectory(drs, overwriteexisting))
                        {
                            ret = false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Finds the first item named itemName, then the first of its children named funcName, and
        /// returns that child's inner text, which joins all text inside it; an empty string comes
        /// back when either name has no match.
        /// </summary>
        public string GetDemoPath(string itemName, string funcName)
        {
            string filePath = "";
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\TouchExamplesDatas.xml", xmlReaderSettings);
            xmlDoc.Load(xmlReader);
            foreach (var v in xmlDoc.SelectSingleNode("Body").ChildNodes)
            {
                XmlElement item = (XmlElement)v;
                if (item.GetAttribute("Name").ToString() == itemName)
                {
                    foreach (XmlNode detail in item.ChildNodes)
                    {
                        XmlElement e = (XmlElement)detail;
                        if (e.GetAttribute("Name").ToString() == funcName)
                        {
                            filePath = detail.InnerText;
                            break;
                        }
                    }
                    break;
                }
            }
            xmlReader.Close();
            return filePath;
        }
        public CommandBase BaseBackCommand { get; set; }
        private void BaseBackChanged(object obj)
        {
            IsView = Visibility.Visible;
        }

        /// <summary>
        /// Values outside 12 to 22 are ignored, but the notification is still raised so a bound
        /// control that pushed such a value is set back to the kept one. Example: at 22 a further
        /// increase asks for 23, which is dropped, and the size stays 22.
        /// </summary>
        public int AvalonFont
        {
            get { return avalonFont; }
            set
            {
                if (value <= 22 && value >= 12)
                    avalonFont = value;
                DoNotify();
            }
        }

        public CommandBase FontControlCommand { get; set; }

        private void FontControlChanged(object obj)
        {
            // Only the exact parameter "large" enlarges; any other value shrinks.
            if (obj.ToString() == "large")
                AvalonFont++;
            else
                AvalonFont--;
        }

        public CommandBase CodeSelectCommand { get; set; }

        private void CodeSelectChanged(object obj)
        {
            // The list's index, not the name, picks the path, since two subfolders may hold files
            // with the same name.
            int index = Convert.ToInt32(obj);
            // A negative index is ignored, and the file is read only if it still exists, so a file
            // deleted after the scan leaves the current text in place.
            if (index >= 0)
            {
                if (File.Exists(CodePaths[index]))
                    CodeContent = File.ReadAllText(CodePaths[index], Encoding.GetEncoding("GB2312"));
            }
        }

    }
}
