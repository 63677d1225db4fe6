/*
 * Drives a browser of example source code. At construction, series from BaseExamplesDatas.xml fill
 * BaseItemsList. Picking a series by index fills ChipsList, picking a chip fills FuncList and
 * selects its first function, and picking a function reads a .c file from a folder under
 * defaultDesPath into CodeContent. The XML file is parsed again on every lookup. Its layout is
 * Body, then series elements matched on Name, then chip elements matched on Name, then function
 * elements matched on Type whose inner text is a relative folder. Later steps look things up
 * through CurrentSeries, SelectType and CurrentChipName, so earlier steps must set them first; a
 * text search jumps straight to the series holding the first chip whose name contains the
 * upper-cased query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using WPF20201123.Models;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace WPF20201123.ViewModels
{
    /// <summary>
    /// Property setters call DoNotify with the property's own name; BaseItemsList's setter does
    /// not, so it gets its content only in the constructor.
    /// </summary>
    public class BaseExampleViewModel : Common.NotifyBase
    {

        private string currentSeries;
        /// <summary>
        /// Set from the chosen series' Name in GetChipsList and later passed to GetDemoPath as the
        /// series key.
        /// </summary>
        public string CurrentSeries
        {
            get { return currentSeries; }
            set { currentSeries = value; DoNotify("CurrentSeries"); }
        }
        private string currentChipName;
        /// <summary>
        /// Set in SelectChipChanged and used by CategoryChanged as the chip key for GetDemoPath.
        /// </summary>
        public string CurrentChipName
        {
            get { return currentChipName; }
            set { currentChipName = value; DoNotify("CurrentChipName"); }
        }

        private string currentFunction;
        /// <summary>
        /// Holds the function Type last passed to CategoryChanged, which is also the key it looks
        /// up.
        /// </summary>
        public string CurrentFunction
        {
            get { return currentFunction; }
            set { currentFunction = value; DoNotify("CurrentFunction"); }
        }


        private string searchText;
        /// <summary>
        /// Query for SearchTextChanged; it is upper-cased and trimmed only at comparison time, so
        /// the stored text keeps what was typed.
        /// </summary>
        public string SearchText
        {
            get { return searchText; }
            set { searchText = value; DoNotify("SearchText"); }
        }


        private string tipSearchText;
        /// <summary>
        /// Search message: cleared at the start of each non-empty search and by TextChanged, set to
        /// the not-found text when nothing matches or the query is under three characters.
        /// </summary>
        public string TipSearchText
        {
            get { return tipSearchText; }
            set { tipSearchText = value; DoNotify("TipSearchText"); }
        }


        private ChipItemModel defaultChip;
        /// <summary>
        /// Chip picked after a series loads: the matched chip after a search, otherwise the first
        /// entry of ChipsList.
        /// </summary>
        public ChipItemModel DefaultChip
        {
            get { return defaultChip; }
            set { defaultChip = value; DoNotify("DefaultChip"); }
        }

        private List<BaseItemModel> baseItemsList = new List<BaseItemModel>();
        public List<BaseItemModel> BaseItemsList
        {
            get { return baseItemsList; }
            set { baseItemsList = value; }
        }

        /// <summary>
        /// Root of the example folders; it ends in a backslash so GetDemoPath's relative result is
        /// appended directly, giving BaseDirectory + Common\src\des\ + folder text.
        /// </summary>
        public string defaultDesPath = AppDomain.CurrentDomain.BaseDirectory + "Common\\src\\des\\";

        #region 选型与芯片Tab


        private List<ChipItemModel> chipsList;
        public List<ChipItemModel> ChipsList
        {
            get { return chipsList; }
            set { chipsList = value; DoNotify("ChipsList"); }
        }

        private Visibility isView;
        /// <summary>
        /// Collapsed once a series has loaded its chips and set Visible again by BaseBackCommand.
        /// </summary>
        public Visibility IsView
        {
            get { return isView; }
            set { isView = value; DoNotify("IsView"); }
        }



        #endregion


        #region 功能上右侧菜单展示
        private BaseItemModel selectType;
        /// <summary>
        /// Series item whose Text is the series key passed to GetFunctionList; set in GetChipsList.
        /// </summary>
        public BaseItemModel SelectType
        {
            get { return selectType; }
            set { selectType = value; DoNotify("SelectType"); }
        }

        private List<BaseFuncModel> funcList;
        /// <summary>
        /// Function entries of the chosen chip, each built with IsSelected false; SelectChipChanged
        /// then marks the first one selected.
        /// </summary>
        public List<BaseFuncModel> FuncList
        {
            get { return funcList; }
            set { funcList = value; DoNotify("FuncList"); }
        }


        private string codeContent;
        /// <summary>
        /// Source text for the chosen function; cleared on each chip change and replaced by
        /// CategoryChanged when a .c file is found.
        /// </summary>
        public string CodeContent
        {
            get { return codeContent; }
            set { codeContent = value; DoNotify("CodeContent"); }
        }

        #endregion

        /// <summary>
        /// Wires every command to its handler with can-execute always true, then loads the series
        /// list so the first screen has items.
        /// </summary>
        public BaseExampleViewModel()
        {
            SelectModelCommand = new Common.CommandBase();
            SelectModelCommand.DoExecute = new Action<object>(SelectModelChanged);
            SelectModelCommand.DoCanExecute = new Func<object, bool>(o => true);

            SelectChipCommand = new Common.CommandBase();
            SelectChipCommand.DoExecute = new Action<object>(SelectChipChanged);
            SelectChipCommand.DoCanExecute = new Func<object, bool>(o => true);

            BaseBackCommand = new Common.CommandBase();
            BaseBackCommand.DoExecute = new Action<object>(BaseBackChanged);
            BaseBackCommand.DoCanExecute = new Func<object, bool>(o => true);

            CategoryCommand = new Common.CommandBase();
            CategoryCommand.DoExecute = new Action<object>(CategoryChanged);
            CategoryCommand.DoCanExecute = new Func<object, bool>(o => true);

            FontControlCommand = new Common.CommandBase();
            FontControlCommand.DoExecute = new Action<object>(FontControlChanged);
            FontControlCommand.DoCanExecute = new Func<object, bool>(o => true);

            SearchTextCommand = new Common.CommandBase();
            SearchTextCommand.DoExecute = new Action<object>(SearchTextChanged);
            SearchTextCommand.DoCanExecute = new Func<object, bool>(o => true);

            TextChangedCommand = new Common.CommandBase();
            TextChangedCommand.DoExecute = new Action<object>(TextChanged);
            TextChangedCommand.DoCanExecute = new Func<object, bool>(o => true);


            #region 选型文件查找
            BaseItemsList = GetSerials();
            #endregion
        }


        #region 选型系类change事件
        public Common.CommandBase SelectModelCommand { get; set; }

        private void SelectModelChanged(object obj)
        {

            // The argument is an index into BaseItemsList; Convert.ToInt32 takes the boxed number
            // or its string form, and negative values are ignored.
            int item_index = Convert.ToInt32(obj);
            if (item_index < 0)
            {
                return;
            }
            ChipsList = GetChipsList(item_index);

            // Outside a search NoChip is -1 or 0, both giving the first chip; during
            // SearchTextChanged it holds the matched chip's index. Example: a search matching the
            // third chip of a series leaves NoChip at 2, so DefaultChip is ChipsList[2].
            if (NoChip == -1)
            {
                NoChip = 0;
            }
            DefaultChip = ChipsList[NoChip];
            if (ChipsList != null)
            {
                IsView = Visibility.Collapsed;
            }

        }
        /// <summary>
        /// 读取Xml文件获取节点集合
        /// </summary>
        public List<BaseItemModel> GetSerials()
        {

            // One BaseItemModel per Body child, in document order; that order defines the series
            // indexes used by SelectModelChanged and by the search loop.
            List<BaseItemModel> itemModels = new List<BaseItemModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\BaseExamplesDatas.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            // Each child is cast straight to XmlElement; the reader drops comments, so Body is
            // expected to hold only elements.
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                BaseItemModel baseItemModel = new BaseItemModel();
                // GetAttribute returns an empty string for a missing attribute, so an absent Name,
                // Description or Color gives an empty field rather than null.
                baseItemModel.Text = xe.GetAttribute("Name").ToString();
                baseItemModel.Title = xe.GetAttribute("Description").ToString();
                baseItemModel.BackGround = xe.GetAttribute("Color").ToString();
                itemModels.Add(baseItemModel);

            }
            xmReader.Close();
            return itemModels;
        }



        #endregion


        #region 选型芯片change事件

        /// <summary>
        /// 读取Xml文件获取节点集合
        /// </summary>
        public List<ChipItemModel> GetChipsList(int serialNo)
        {
            // serialNo indexes BaseItemsList, whose order matches the Body children; SelectType
            // and CurrentSeries are set here, before the read, because SelectChipChanged and
            // CategoryChanged rely on them later.
            BaseItemModel baseItemModel = BaseItemsList[serialNo];

            SelectType = baseItemModel;

            CurrentSeries = baseItemModel.Text;
            List<ChipItemModel> itemModels = new List<ChipItemModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\BaseExamplesDatas.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                // Only the first series whose Name equals the item's Text is used; its children
                // become chips in document order, so ChipsList indexes line up with the NoChip
                // count in the search.
                if (xe.GetAttribute("Name").ToString() == baseItemModel.Text)
                {
                    foreach (XmlNode childnode in xe.ChildNodes)
                    {
                        XmlElement childElement = (XmlElement)childnode;
                        ChipItemModel chipItemModel = new ChipItemModel();
                        chipItemModel.Name = childElement.GetAttribute("Name").ToString();
                        itemModels.Add(chipItemModel);
                    }
                    break;
                }
            }
            xmReader.Close();
            return itemModels;
        }



        public Common.CommandBase SelectChipCommand { get; set; }

        private void SelectChipChanged(object obj)
        {
            // Cleared first so that, if the new chip's first function has no .c file, no code from
            // the previous chip remains on screen.
            CodeContent = "";
            int chipIndex = Convert.ToInt32(obj);
            if (chipIndex < 0)
            {
                return;
            }
            // chipIndex indexes ChipsList, and the series key comes from SelectType, so a series
            // must have been loaded before a chip is chosen.
            string chipName = ChipsList[chipIndex].Name;

            CurrentChipName = chipName;

            FuncList = GetFunctionList(SelectType.Text, chipName);//加载菜单集合
            //同时默认选中第一个功能
            FuncList[0].IsSelected = true;
            //然后展示源码
            CategoryChanged(FuncList[0].Name);
        }


        #endregion

        #region 功能菜单change事件
        /// <summary>
        /// 读取Xml文件获取节点集合
        /// </summary>
        public List<BaseFuncModel> GetFunctionList(string SerialName, string ChipName)
        {
            // Walks to the series by Name, then the chip by Name, and returns that chip's
            // functions in document order; if either name is absent the list comes back empty.
            List<BaseFuncModel> itemModels = new List<BaseFuncModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\BaseExamplesDatas.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Name").ToString() == SerialName)
                {
                    foreach (XmlNode childnode in xe.ChildNodes)
                    {
                        XmlElement chipXe = (XmlElement)childnode;
                        if (chipXe.GetAttribute("Name").ToString() == ChipName)
                        {
                            foreach (XmlNode funcNode in chipXe.ChildNodes)
                            {
                                XmlElement funXe = (XmlElement)funcNode;
                                BaseFuncModel baseFuncModel = new BaseFuncModel();
                                // The Type attribute is both the menu label and the key that
                                // CategoryChanged later hands to GetDemoPath.
                                baseFuncModel.Name = funXe.GetAttribute("Type").ToString();//读取type属性值
                                baseFuncModel.IsSelected = false;
                                itemModels.Add(baseFuncModel);
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            xmReader.Close();
            return itemModels;
        }

        public Common.CommandBase CategoryCommand { get; set; }

        private void CategoryChanged(object obj)
        {
            //先获取选中的功能
            CurrentFunction = obj.ToString();
            //再获取该功能的路径
            string DemoPath = defaultDesPath + GetDemoPath(CurrentSeries, CurrentChipName, CurrentFunction);
            // If GetDemoPath found nothing it returned an empty string, so DemoPath is
            // defaultDesPath itself; if the folder does not exist, CodeContent keeps what it held
            // before.
            if (Directory.Exists(DemoPath))
            {
                DirectoryInfo pathInfo = new DirectoryInfo(DemoPath);
                // Only files directly in the folder are checked; subfolders are not searched.
                foreach (FileInfo fileInfo in pathInfo.GetFiles())
                {
                    string FilePath = fileInfo.FullName;
                    // ".C" and ".c" both load. If several match, each read overwrites
                    // CodeContent, and the last one in GetFiles order is shown.
                    if (FilePath.EndsWith(".C", StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(FilePath))
                        {
                            // Files are decoded as GB2312 text, whatever encoding they were saved
                            // in.
                            CodeContent = File.ReadAllText(FilePath, Encoding.GetEncoding("GB2312"));
                        }
                    }
                }
            }
        }

        public string GetDemoPath(string serialName, string chipName, string functionType)
        {
            // Stays empty when the series, chip or function key is not found.
            string DemoPath = "";
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\BaseExamplesDatas.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Name").ToString() == serialName)
                {
                    foreach (XmlNode childnode in xe.ChildNodes)
                    {
                        XmlElement chipXe = (XmlElement)childnode;
                        if (chipXe.GetAttribute("Name").ToString() == chipName)
                        {
                            foreach (XmlNode funcNode in chipXe.ChildNodes)
                            {
                                XmlElement funXe = (XmlElement)funcNode;
                                // Matches on the function's Type; InnerText, the joined text of
                                // the element and its descendants, is the folder relative to
                                // defaultDesPath.
                                if (funXe.GetAttribute("Type") == functionType)
                                {
                                    DemoPath = funcNode.InnerText;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            xmReader.Close();
            return DemoPath;
        }

        #endregion

        #region 选型页面返回操作
        public Common.CommandBase BaseBackCommand { get; set; }

        /// <summary>
        /// Returns to the series view: IsView goes Visible and both lists are emptied in place,
        /// while SelectType and the Current* properties keep their old values.
        /// </summary>
        private void BaseBackChanged(object obj)
        {
            IsView = Visibility.Visible;

            if (ChipsList != null)
            {
                ChipsList.Clear();
            }
            if (FuncList != null)
            {
                FuncList.Clear();
            }
        }
        #endregion



        #region 字体加减

        /// <summary>
        /// Editor font size, starting at 13 and kept within 12 to 22.
        /// </summary>
        private int avalonFont = 13;
        public int AvalonFont
        {
            get { return avalonFont; }
            set
            {
                // Values outside 12..22 are ignored while DoNotify still runs. Example: at 22 a
                // "large" request asks for 23 and the size stays 22; at 12 any other argument asks
                // for 11 and it stays 12.
                if (value <= 22 && value >= 12)
                {
                    avalonFont = value;
                }
                DoNotify("AvalonFont");
            }
        }

        public Common.CommandBase FontControlCommand { get; set; }

        private void FontControlChanged(object obj)
        {
            // Only the exact string large enlarges; any other argument shrinks by one.
            if (obj.ToString() == "large")
            {
                AvalonFont = AvalonFont + 1;
            }
            else
            {
                AvalonFont = AvalonFont - 1;
            }
        }
        #endregion


        #region Search搜索业务处理
        public Common.CommandBase SearchTextCommand { get; set; }

        /// <summary>
        /// Index of the matched chip within its series during a search, read by SelectModelChanged
        /// to choose DefaultChip.
        /// </summary>
        private int NoChip = -1;
        private void SearchTextChanged(object obj)
        {

            // An empty query does nothing and leaves the previous message in place.
            if (string.IsNullOrEmpty(SearchText))
            {
                return;
            }
            TipSearchText = "";
            bool isFind = false;
            int serialNo = -1;

            // Length is checked before trimming, so a query of two spaces and an a passes and then
            // searches for A.
            if (SearchText.Length >= 3)
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
                settings.IgnoreComments = true;//忽略文档里面的注释     
                XmlReader xmReader = XmlReader.Create(@"Asserts\BaseExamplesDatas.xml", settings);//加载xml文件 

                xmlDoc.Load(xmReader);
                foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
                {
                    XmlElement xe = (XmlElement)xn;
                    // serialNo counts Body children the same way GetSerials does, so it is a valid
                    // BaseItemsList index for SelectModelChanged.
                    serialNo++;

                    // Reset for each series so NoChip ends as the matched chip's index within its
                    // own series.
                    NoChip = -1;
                    foreach (XmlNode childnode in xe.ChildNodes)
                    {
                        XmlElement chipXe = (XmlElement)childnode;
                        NoChip++;
                        // String.Contains is ordinal and case-sensitive, so only chip names
                        // holding the upper-case form match. Example: query ab1 becomes AB1 and
                        // matches a chip named XAB12 but not xab12.
                        if (chipXe.GetAttribute("Name").ToString().Contains(SearchText.ToUpper().Trim()))//如果搜索关键字在列表中包含时跳出
                        {
                            isFind = true;
                            SelectModelChanged(serialNo); //如果匹配到，则加载该系列芯片。
                            break;
                        }
                    }
                    if (isFind)
                    {
                        break;
                    }
                }
                xmReader.Close();
                // Reset so a later selection from the view does not reuse the searched chip index.
                NoChip = -1;
                if (!isFind)
                {
                    TipSearchText = "未找到您输入的芯片型号！";
                }
            }
            else
            {
                TipSearchText = "未找到您输入的芯片型号！";
            }

        }
        #endregion

        #region 搜索框获得焦点
        public Common.CommandBase TextChangedCommand { get; set; }

        private void TextChanged(object obj)
        {
            // Clears the search message; the argument is not used.
            TipSearchText = "";
        }
        #endregion

    }
}
