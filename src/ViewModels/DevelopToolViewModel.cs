/*
 * Builds six lists of development tools for binding, each taken from Asserts\ResourceAssistant.xml
 * by a separate parse in the constructor. Every loader walks the children of Body and keeps only
 * elements whose Type attribute equals its own key: SimpleEmulator, StandardEmulator,
 * TouchEmulator, WriterTool, TouchKit or Infrared. Each loader copies Name, Description and Path,
 * plus DisNew for the writer, touch kit and infrared kinds. An element with any other Type is
 * skipped, and since an element has one Type it lands in at most one list. The list setters raise
 * no notification, so the constructor is where the lists get their content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WPF20201123.Models;
using System.Xml;

namespace WPF20201123.ViewModels
{
    public class DevelopToolViewModel : Common.NotifyBase
    {
        /// <summary>
        /// Each call reopens and parses the whole file, so it is read six times; every list keeps
        /// the document order of its matching elements.
        /// </summary>
        public DevelopToolViewModel()
        {
            SimpleSimList = GetSimpleSimulators();
            StandardSimList = GetStandardSimulators();
            TouchSimList = GetTouchSimulators();
            WriterList = GetWriters();
            TouchKitList = GetTouchKits();
            InfraredList = GetInfrareds();

        }

        /// <summary>
        /// Starts empty and is replaced in the constructor; the setter calls no DoNotify, unlike
        /// the notifying properties elsewhere.
        /// </summary>
        private List<SimulatorModel> simpleSimList = new List<SimulatorModel>();
        public List<SimulatorModel> SimpleSimList
        {
            get { return simpleSimList; }
            set { simpleSimList = value; }
        }

        private List<SimulatorModel> standardSimList = new List<SimulatorModel>();
        public List<SimulatorModel> StandardSimList
        {
            get { return standardSimList; }
            set { standardSimList = value; }
        }

        private List<SimulatorModel> touchSimList = new List<SimulatorModel>();
        public List<SimulatorModel> TouchSimList
        {
            get { return touchSimList; }
            set { touchSimList = value; }
        }

        private List<WriterModel> writerList = new List<WriterModel>();
        public List<WriterModel> WriterList
        {
            get { return writerList; }
            set { writerList = value; }
        }

        private List<TouchKitModel> touchKitList = new List<TouchKitModel>();
        public List<TouchKitModel> TouchKitList
        {
            get { return touchKitList; }
            set { touchKitList = value; }
        }


        /// <summary>
        /// Same pattern as the other lists: filled once by the constructor, with no change
        /// notification from the setter.
        /// </summary>
        private List<InfraredModel> infraredList = new List<InfraredModel>();
        public List<InfraredModel> InfraredList
        {
            get { return infraredList; }
            set { infraredList = value; }
        }

        #region 简易
        /// <summary>
        /// 读取Xml文件获取简易仿真器节点集合
        /// </summary>
        public List<SimulatorModel> GetSimpleSimulators()
        {

            // Matching on Type is exact and case-sensitive; an element without Type yields an
            // empty string and matches no loader.
            List<SimulatorModel> itemModels = new List<SimulatorModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\ResourceAssistant.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            // Each child is cast directly to XmlElement; the reader skips comments, so Body is
            // expected to hold only elements.
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Type").ToString() == "SimpleEmulator")
                {
                    SimulatorModel itemModel = new SimulatorModel();
                    itemModel.Name = xe.GetAttribute("Name").ToString();
                    itemModel.Description = xe.GetAttribute("Description").ToString();
                    // Path is copied as written in the attribute; nothing here resolves or checks
                    // it.
                    itemModel.Path = xe.GetAttribute("Path").ToString();
                    itemModels.Add(itemModel);
                }
            }
            xmReader.Close();
            return itemModels;
        }
        /// <summary>
        /// 读取Xml文件获取标准仿真器节点集合
        /// </summary>
        public List<SimulatorModel> GetStandardSimulators()
        {

            // Same walk as GetSimpleSimulators with the key StandardEmulator; both return
            // SimulatorModel, so only the list an entry lands in tells the kinds apart.
            List<SimulatorModel> itemModels = new List<SimulatorModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\ResourceAssistant.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Type").ToString() == "StandardEmulator")
                {
                    SimulatorModel itemModel = new SimulatorModel();
                    itemModel.Name = xe.GetAttribute("Name").ToString();
                    itemModel.Description = xe.GetAttribute("Description").ToString();
                    itemModel.Path = xe.GetAttribute("Path").ToString();
                    itemModels.Add(itemModel);
                }
            }
            xmReader.Close();
            return itemModels;
        }

        /// <summary>
        /// 读取Xml文件获取触摸仿真器节点集合
        /// </summary>
        public List<SimulatorModel> GetTouchSimulators()
        {

            // Third SimulatorModel list, keyed on TouchEmulator, with the same three attributes
            // copied.
            List<SimulatorModel> itemModels = new List<SimulatorModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\ResourceAssistant.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Type").ToString() == "TouchEmulator")
                {
                    SimulatorModel itemModel = new SimulatorModel();
                    itemModel.Name = xe.GetAttribute("Name").ToString();
                    itemModel.Description = xe.GetAttribute("Description").ToString();
                    itemModel.Path = xe.GetAttribute("Path").ToString();
                    itemModels.Add(itemModel);
                }
            }
            xmReader.Close();
            return itemModels;
        }

        /// <summary>
        /// 读取Xml文件获取写入器节点集合
        /// </summary>
        public List<WriterModel> GetWriters()
        {

            // Writer entries also copy DisNew; GetAttribute gives an empty string when that
            // attribute is absent.
            List<WriterModel> itemModels = new List<WriterModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\ResourceAssistant.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Type").ToString() == "WriterTool")
                {
                    WriterModel itemModel = new WriterModel();
                    itemModel.Name = xe.GetAttribute("Name").ToString();
                    // DisNew is taken without ToString, which gives the same string value as the
                    // other attributes.
                    itemModel.DisNew = xe.GetAttribute("DisNew");
                    itemModel.Description = xe.GetAttribute("Description").ToString();
                    itemModel.Path = xe.GetAttribute("Path").ToString();
                    itemModels.Add(itemModel);
                }
            }
            xmReader.Close();
            return itemModels;
        }
        /// <summary>
        /// 读取Xml文件获取触控评估板节点集合
        /// </summary>
        public List<TouchKitModel> GetTouchKits()
        {

            // Keyed on TouchKit and copies the same four attributes as GetWriters.
            List<TouchKitModel> itemModels = new List<TouchKitModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\ResourceAssistant.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Type").ToString() == "TouchKit")
                {
                    TouchKitModel itemModel = new TouchKitModel();
                    itemModel.Name = xe.GetAttribute("Name").ToString();
                    itemModel.DisNew = xe.GetAttribute("DisNew");
                    itemModel.Description = xe.GetAttribute("Description").ToString();
                    itemModel.Path = xe.GetAttribute("Path").ToString();
                    itemModels.Add(itemModel);
                }
            }
            xmReader.Close();
            return itemModels;
        }

        /// <summary>
        /// 读取Xml文件获取红外评估板节点集合
        /// </summary>
        public List<InfraredModel> GetInfrareds()
        {

            // Keyed on Infrared; the loop does not stop at the first match, so every Infrared
            // element is kept, in document order.
            List<InfraredModel> itemModels = new List<InfraredModel>();
            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();//创建节点对象 
            settings.IgnoreComments = true;//忽略文档里面的注释     
            XmlReader xmReader = XmlReader.Create(@"Asserts\ResourceAssistant.xml", settings);//加载xml文件 

            xmlDoc.Load(xmReader);
            foreach (XmlNode xn in xmlDoc.SelectSingleNode("Body").ChildNodes)//遍历所有子节点    
            {
                XmlElement xe = (XmlElement)xn;
                if (xe.GetAttribute("Type").ToString() == "Infrared")
                {
                    InfraredModel itemModel = new InfraredModel();
                    itemModel.Name = xe.GetAttribute("Name").ToString();
                    itemModel.DisNew = xe.GetAttribute("DisNew");
                    itemModel.Description = xe.GetAttribute("Description").ToString();
                    itemModel.Path = xe.GetAttribute("Path").ToString();
                    itemModels.Add(itemModel);
                }
            }
            xmReader.Close();
            return itemModels;
        }

        #endregion
    }
}
