/*
 * Drives a two-level browser of sample code: a list of projects, each with its functions, read
 * from an XML file under Asserts, plus the source text of the chosen function. Choosing a project
 * fills FuncList and collapses the project view. Choosing a function looks up its folder in the
 * same XML, reads a .C file from under defaultDetPath into CodeContent, and records an image path
 * for the diagram window. Each lookup reloads the XML, and list indexes are taken to match the
 * order of the Body element's children. A project must be selected first, because the function
 * lookup relies on the CurrentItem and FuncList set there.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Xml;
using System.IO;
using WPF20201123.Common;
using WPF20201123.Models;
using WPF20201123.Views;

namespace WPF20201123.ViewModels
{
    /// <summary>
    /// The constructor creates the commands and routes each one to a private handler; every
    /// can-execute check returns true.
    /// </summary>
    public class AdvanExampleViewModel : NotifyBase
    {
        #region 属性模型
        /// <summary>
        /// 选中的项目
        /// </summary>
        private string currentItem;
        public string CurrentItem
        {
            get { return currentItem; }
            set { currentItem = value; DoNotify("CurrentItem");}
        }
        /// <summary>
        /// 选中的功能
        /// </summary>
        private string currentFunc;
        public string CurrentFunc
        {
            get { return currentFunc; }
            set { currentFunc = value; DoNotify("CurrentFunc");}
        }
        /// <summary>
        /// 判断图标控件禁用标志变量
        /// </summary>
        private Visibility imgShow;
        /// <summary>
        /// Visible when the matched function has a non-empty Img attribute, Hidden otherwise; it is
        /// only set inside GetDemoPath.
        /// </summary>
        public Visibility ImgShow
        {
            get { return imgShow; }
            set { imgShow = value; DoNotify("ImgShow"); }
        }

        /// <summary>
        /// The XML's path text is appended to this by plain string concatenation, so the trailing
        /// backslash here is what separates the two parts.
        /// </summary>
        public string defaultDetPath = AppDomain.CurrentDomain.BaseDirectory + @"Common\src\det\";
        private List<AdvanItemModel> advanItemsList = new List<AdvanItemModel>();
        public List<AdvanItemModel> AdvanItemsList
        {
            get { return advanItemsList; }
            set { advanItemsList = value; }
        }

        /// <summary>
        /// Image path handed to each new DiagramFrm; it comes from the last function matched in
        /// GetDemoPath and is emptied when that function has no Img attribute.
        /// </summary>
        string ImgPath = "";
        #endregion
        #region 构造函数
        /// <summary>
        /// The project list is loaded last, so a missing or unreadable XML file makes construction
        /// throw.
        /// </summary>
        public AdvanExampleViewModel()
        {
            #region 创建命令对象
            //项目选择命令
            this.SelectAdvanCommand = new CommandBase();
            this.SelectAdvanCommand.DoExecute = new Action<object>(SelectAdvanChanged);
            this.SelectAdvanCommand.DoCanExecute = new Func<object, bool>(o => { return true; });
            //返回按钮命令
            this.BaseBackCommand = new CommandBase();
            this.BaseBackCommand.DoExecute = new Action<object>(BaseBackChanged);
            this.BaseBackCommand.DoCanExecute = new Func<object, bool>(o => { return true; });
            //字体调整命令
            this.FontControlCommand = new CommandBase();
            this.FontControlCommand.DoExecute = new Action<object>(FontControlChanged);
            this.FontControlCommand.DoCanExecute = new Func<object, bool>(o => { return true; });
            //功能选择命令
            this.SelectFuncCommand = new CommandBase();
            this.SelectFuncCommand.DoExecute = new Action<object>(SelectFuncChanged);
            this.SelectFuncCommand.DoCanExecute = new Func<object, bool>(o => { return true; });
            //图表查看命令
            this.DiagramCommand = new CommandBase();
            this.DiagramCommand.DoExecute = new Action<object>(DiagramChanged);
            this.DiagramCommand.DoCanExecute = new Func<object, bool>(o => { return true; });
            #endregion
            //加载项目list
            this.AdvanItemsList = GetAdvanItems();
        }
        #endregion
        #region 项目选择
        /// <summary>
        /// 判断界面转换变量
        /// </summary>
        private Visibility isView;
        /// <summary>
        /// Switches between views: Collapsed after a project is selected and Visible again from
        /// BaseBackChanged; the field starts at the enum default, Visible.
        /// </summary>
        public Visibility IsView
        {
            get { return isView; }
            set { isView = value; DoNotify("IsView");}
        }
        /// <summary>
        /// ListBox->SelectAdvanCommand选中项目命令
        /// </summary>
        public CommandBase SelectAdvanCommand
        {
            get;
            set;
        }
        /// <summary>
        /// The parameter is the selected index, converted with Convert.ToInt32; a negative index
        /// leaves all state unchanged.
        /// </summary>
        private void SelectAdvanChanged(object obj)
        {
            int serialNo = Convert.ToInt32(obj);
            if (serialNo < 0)
            {
                //nothing
            }
            else
            {
                //获取对应项目的功能列表
                FuncList = GetFuncList(serialNo);
                if (FuncList != null)
                {
                    // GetFuncList returns a list whenever it does not throw, so any non-negative
                    // index switches the view, even for a project with no functions.
                    IsView = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// 获取项目列表
        /// </summary>
        public List<AdvanItemModel> GetAdvanItems()
        {
            // Builds one AdvanItemModel per child of the root Body element, in document order, and
            // that order is what the index in GetFuncList refers to; the file path is relative to
            // the current directory, unlike defaultDetPath.
            List<AdvanItemModel> Advanlist = new List<AdvanItemModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSetting = new XmlReaderSettings();
            // With comments skipped, the casts to XmlElement below see only elements, as long as
            // the file holds no other node kinds.
            xmlReaderSetting.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\AdvanExamplesDatas.xml", xmlReaderSetting);
            xmlDoc.Load(xmlReader);
            XmlNode xn = xmlDoc.SelectSingleNode("Body");//指定一个节点
            foreach (XmlNode xChild in xn.ChildNodes)
            {
                //判断节点中的类型
                XmlElement projectElement = (XmlElement)xChild;
                Advanlist.Add(new AdvanItemModel()
                {
                    Title = projectElement.GetAttribute("Name").ToString(),
                    Description = projectElement.GetAttribute("Description").ToString(),
                });
            }
            xmlReader.Close();
            return Advanlist;
        }
        #endregion
        #region 功能选择
        /// <summary>
        /// 功能列表
        /// </summary>
        private List<FuncItemModel> funcList;
        public List<FuncItemModel> FuncList
        {
            get { return funcList; }
            set { funcList = value; DoNotify("FuncList");}
        }
        /// <summary>
        /// Sets CurrentItem to the project's title as a side effect, and GetDemoPath later uses
        /// that title to find the same element. Projects are matched by Name, so with duplicate
        /// names only the first element's functions come back; an index outside AdvanItemsList
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public List<FuncItemModel> GetFuncList(int serialNo)
        {
            //获取项目信息
            AdvanItemModel advanItem = AdvanItemsList[serialNo];
            CurrentItem = advanItem.Title;
            List<FuncItemModel> funcObj = new List<FuncItemModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSetting = new XmlReaderSettings();
            xmlReaderSetting.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\AdvanExamplesDatas.xml", xmlReaderSetting);
            xmlDoc.Load(xmlReader);
            XmlNode xn = xmlDoc.SelectSingleNode("Body");//指定一个节点
            foreach (XmlNode xChild in xn.ChildNodes)
            {
                //判断节点中的类型
                XmlElement projectElement = (XmlElement)xChild;
                if (projectElement.GetAttribute("Name").ToString() == advanItem.Title)
                {
                    foreach (XmlNode xNode in projectElement.ChildNodes)
                    {
                        //一个功能从属性(文件路径)全部提取
                        XmlElement funcElement = (XmlElement)xNode;
                        funcObj.Add(new FuncItemModel()
                        {
                            Name = funcElement.GetAttribute("Name").ToString()
                        });
                    }
                    // Stops at the first project whose name matches.
                    break;
                }
            }
            xmlReader.Close();
            return funcObj;
        }
        /// <summary>
        /// ListBox->SelectFuncCommand选中功能命令
        /// </summary>
        public CommandBase SelectFuncCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Closes any open diagram first, since its image belongs to the previous function, and
        /// clears CodeContent so that a function without a matching file shows empty text.
        /// </summary>
        private void SelectFuncChanged(object obj)
        {
            if (diagramFrm != null)
            {
                diagramFrm.Close();
            }
            CodeContent = "";
            int serialNo = Convert.ToInt32(obj);
            if (serialNo >= 0)
            {
                // The index points into FuncList, which mirrors the child order of the project's
                // element.
                CurrentFunc = FuncList[serialNo].Name;
                // Example: for a function element whose text is X, codePath becomes BaseDirectory
                // + Common\src\det\ + X. GetDemoPath also updates ImgPath and ImgShow here; if no
                // function matches, it returns an empty string and codePath is defaultDetPath
                // itself.
                string codePath = defaultDetPath + GetDemoPath(CurrentItem, CurrentFunc);
                if (Directory.Exists(codePath))
                {
                    DirectoryInfo dir = new DirectoryInfo(codePath);
                    // Only files directly in this folder are considered; subfolders are not
                    // searched.
                    FileInfo[] fil = dir.GetFiles();
                    foreach (FileInfo f in fil)
                    {
                        string sfile = f.FullName;
                        // ".C" and ".c" are both read. If several match, the last one in GetFiles
                        // order is shown.
                        if (sfile.EndsWith(".C", StringComparison.OrdinalIgnoreCase))
                        {
                            if (File.Exists(sfile))
                            {
                                // The file is decoded as GB2312, not with the default UTF-8.
                                CodeContent = File.ReadAllText(sfile, Encoding.GetEncoding("GB2312"));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 匹配函数物理地址
        /// </summary>
        /// <param name="itemName">项目</param>
        /// <param name="funcName">功能</param>
        /// <returns></returns>
        public string GetDemoPath(string itemName, string funcName)
        {
            //重置参数
            string demoPath = "";
            // Scans Body for the project named itemName, then that project's children for
            // funcName; both matches are exact and case-sensitive, and only the first of each is
            // used.
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSetting = new XmlReaderSettings();
            xmlReaderSetting.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\AdvanExamplesDatas.xml", xmlReaderSetting);
            xmlDoc.Load(xmlReader);
            XmlNode xn = xmlDoc.SelectSingleNode("Body");//指定一个节点
            foreach (XmlNode xChild in xn.ChildNodes)
            {
                //判断节点中的类型
                XmlElement projectElement = (XmlElement)xChild;
                if (projectElement.GetAttribute("Name").ToString() == itemName)
                {
                    //我们找到元素，继续索引其子元素
                    foreach (XmlNode xNode in projectElement.ChildNodes)
                    {
                        //一个功能从属性(文件路径)全部提取
                        XmlElement funcElement = (XmlElement)xNode;
                        if (funcElement.GetAttribute("Name").ToString() == funcName)
                        {
                            // A missing or empty Img attribute hides the image and clears ImgPath,
                            // so the next diagram window opens with an empty path.
                            if (funcElement.GetAttribute("Img") != null && funcElement.GetAttribute("Img") != "")
                            {
                                ImgPath = funcElement.GetAttribute("Img").ToString();
                                ImgShow = Visibility.Visible;
                            }
                            else
                            {
                                // Hidden keeps the control's layout space, unlike Collapsed.
                                ImgShow = Visibility.Hidden;
                                ImgPath = "";
                            }
                            // The function element's text content is the folder path that gets
                            // appended to defaultDetPath.
                            demoPath = xNode.InnerText;
                            break;
                        }
                    }
                    break;
                }
            }
            xmlReader.Close();
            return demoPath;
        }
        #endregion
        #region 代码文件读取
        /// <summary>
        /// 代码部分
        /// </summary>
        private string codeContent;
        /// <summary>
        /// Holds the text of the last .C file read, and is empty after a selection with no such
        /// file.
        /// </summary>
        public string CodeContent
        {
            get { return codeContent; }
            set { codeContent = value; DoNotify("CodeContent"); }
        }
        #endregion

        #region 返回选择
        /// <summary>
        /// ListBox->BaseBackCommand返回命令
        /// </summary>
        public CommandBase BaseBackCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Closes the diagram window and shows the project view again; FuncList, CurrentItem and
        /// CodeContent keep their values.
        /// </summary>
        private void BaseBackChanged(object obj)
        {
            if (diagramFrm != null)
            {
                diagramFrm.Close();
            }
            IsView = Visibility.Visible;
        }
        #endregion
        #region 功能函数--字体调整
        /// <summary>
        /// 字体大小
        /// </summary>
        private int avalonFont=13;
        /// <summary>
        /// Values outside 12 to 22 are discarded, yet DoNotify still runs, so bindings reread the
        /// unchanged value. Example: at 22, one more "large" step asks for 23, which is rejected,
        /// and the size stays 22.
        /// </summary>
        public int AvalonFont
        {
            get { return avalonFont; }
            set
            {
                if (value <= 22 && value >= 12)
                {
                    avalonFont = value;
                }
                DoNotify("AvalonFont");
            }
        }
        /// <summary>
        /// 字体调整命令
        /// </summary>
        public CommandBase FontControlCommand
        {
            get;
            set;
        }
        private void FontControlChanged(object obj)
        {
            // Any parameter other than the string "large" shrinks the font by one.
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
        #region 功能函数--流程图
        /// <summary>
        /// 流程图命令
        /// </summary>
        public CommandBase DiagramCommand
        {
            get;
            set;
        }
        DiagramFrm diagramFrm;
        private void DiagramChanged(object obj)
        {
            // The window is reused only while it is visible. Once it is closed or was never
            // opened, a new DiagramFrm is built with the current ImgPath, so showing a new image
            // needs the old window closed, which SelectFuncChanged and BaseBackChanged do.
            if (diagramFrm == null || !diagramFrm.IsVisible)
            {
                diagramFrm = new DiagramFrm(ImgPath);
                diagramFrm.Show();
            }
            else
            {
                // Brings the existing window forward without reloading its image.
                diagramFrm.Activate();
            }
        }
        #endregion
    }
}
