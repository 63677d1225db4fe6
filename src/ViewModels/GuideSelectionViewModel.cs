/*
 * Backs a chip selection table: it reads product rows from Asserts\GuideSelectionTable.xml and
 * exposes them as ProductsList, filtered by a chosen series and by a typed search.
 * SeriesSelectCommand maps a series label to a key kept in CurrentSeries and reloads that series;
 * SearchModelCommand runs a query inside the current series; ClearSearchCommand empties the query
 * and reloads the series view. Every load rereads the XML file and assigns a new collection, so
 * the view updates through the ProductsList change notification rather than by edits to the bound
 * list. CurrentSeries is the state the three commands share: the label "All (全部)" means no series
 * filter, and any other value must equal a row's Series attribute exactly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using WPF20201123.Common;
using WPF20201123.Models;

namespace WPF20201123.ViewModels
{
    public class GuideSelectionViewModel : NotifyBase
    {
        /// <summary>
        /// Holds a bare key such as "OTP-SOVA", without the bracketed suffix the labels carry; only
        /// the all-series sentinel keeps its full label text.
        /// </summary>
        private string CurrentSeries;
        private string searchText;

        /// <summary>
        /// SeriesSelectChanged finds the series by substring in the label it receives, so each
        /// label must keep its key text, e.g. "OTP-SOVA", intact.
        /// </summary>
        private List<string> seriesList = new List<string>();

        /// <summary>
        /// The methods below never edit the bound instance; they build a new collection and assign
        /// it through ProductsList.
        /// </summary>
        private ObservableCollection<ChipProduction> productsList = new ObservableCollection<ChipProduction>();

        /// <summary>
        /// Wires each command to its handler with CanExecute always true, fills the labels, starts
        /// in the all-series state and loads every row, so the table is full before any user
        /// action.
        /// </summary>
        public GuideSelectionViewModel()
        {
            SearchModelCommand = new CommandBase();
            SearchModelCommand.DoExecute = new Action<object>(SearchModelChanged);
            SearchModelCommand.DoCanExecute = (o) => true;

            SeriesSelectCommand = new CommandBase();
            SeriesSelectCommand.DoExecute = new Action<object>(SeriesSelectChanged);
            SeriesSelectCommand.DoCanExecute = (o) => true;

            ClearSearchCommand = new CommandBase();
            ClearSearchCommand.DoExecute = new Action<object>(ClearSearchChanged);
            ClearSearchCommand.DoCanExecute = (o) => true;


            // The first label doubles as the all-series sentinel: it is the exact string
            // CurrentSeries is compared against in the other methods.
            SeriesList.Add("All (全部)");
            SeriesList.Add("OTP-SOVA (经济适用型)");
            SeriesList.Add("OTP-Commercial Grade (商规)");
            SeriesList.Add("OTP-Industrial Grade (工规)");
            SeriesList.Add("MTP-RapiDragon (讯龙)");
            SeriesList.Add("MTP-LeapDragon (跃龙)");
            SeriesList.Add("OTP/MTP-XDM (合封)");

            CurrentSeries = "All (全部)";

            // Nothing here catches load errors, so the relative path
            // Asserts\GuideSelectionTable.xml must resolve to a readable file when the view model
            // is built.
            ProductsList = GetAllProducts();
        }

        public string SearchText
        {
            get { return searchText; }
            set { searchText = value; DoNotify("SearchText"); }
        }

        public CommandBase SearchModelCommand { get; set; }

        /// <summary>
        /// The parameter carries the query text; spaces are removed and letters uppercased, the
        /// same normalisation GetSearchProducts applies to each attribute. Example: "rom + 8k"
        /// becomes "ROM+8K". A null parameter throws at ToString.
        /// </summary>
        private void SearchModelChanged(object obj)
        {
            ProductsList = GetSearchProducts(obj.ToString().Replace(" ", "").ToUpper());
        }
        public CommandBase ClearSearchCommand { get; set; }

        /// <summary>
        /// Keeps the chosen series and drops only the query: with CurrentSeries "OTP-SOVA" it
        /// reloads that series, with the sentinel it reloads every row.
        /// </summary>
        private void ClearSearchChanged(object obj)
        {
            SearchText = "";
            if (CurrentSeries != "All (全部)")
                ProductsList = GetSeriesProducts(CurrentSeries);
            else
                ProductsList = GetAllProducts();
        }

        public List<string> SeriesList
        {
            get { return seriesList; }
            set { seriesList = value; DoNotify("SeriesList"); }
        }

        public CommandBase SeriesSelectCommand { get; set; }

        /// <summary>
        /// The parameter is the chosen label. Each branch tests for one key by substring, stores
        /// the bare key in CurrentSeries and loads the rows whose Series attribute equals it.
        /// Example: "MTP-LeapDragon (跃龙)" sets CurrentSeries to "MTP-LeapDragon". The "All" label,
        /// or any text holding no key, takes the last branch and restores the sentinel.
        /// </summary>
        private void SeriesSelectChanged(object obj)
        {
            // The query is cleared first so the box does not show a search the reloaded list no
            // longer reflects.
            SearchText = "";

            if (obj.ToString().Contains(@"OTP-SOVA"))
            {
                CurrentSeries = "OTP-SOVA";
                ProductsList = GetSeriesProducts("OTP-SOVA");
            }
            else if (obj.ToString().Contains(@"OTP-Commercial Grade"))
            {
                CurrentSeries = "OTP-Commercial Grade";
                ProductsList = GetSeriesProducts("OTP-Commercial Grade");
            }
            else if (obj.ToString().Contains(@"OTP-Industrial Grade"))
            {
                CurrentSeries = "OTP-Industrial Grade";
                ProductsList = GetSeriesProducts("OTP-Industrial Grade");
            }
            else if (obj.ToString().Contains(@"MTP-RapiDragon"))
            {
                CurrentSeries = "MTP-RapiDragon";
                ProductsList = GetSeriesProducts("MTP-RapiDragon");
            }
            else if (obj.ToString().Contains(@"MTP-LeapDragon"))
            {
                CurrentSeries = "MTP-LeapDragon";
                ProductsList = GetSeriesProducts("MTP-LeapDragon");
            }
            else if (obj.ToString().Contains(@"OTP/MTP-XDM"))
            {
                CurrentSeries = "OTP/MTP-XDM";
                ProductsList = GetSeriesProducts("OTP/MTP-XDM");
            }
            else
            {
                CurrentSeries = "All (全部)";
                ProductsList = GetAllProducts();
            }
        }

        /// <summary>
        /// Replaced wholesale by every command; this setter's notification is what makes the view
        /// pick up the new rows.
        /// </summary>
        public ObservableCollection<ChipProduction> ProductsList
        {
            get { return productsList; }
            set { productsList = value; DoNotify("ProductsList"); }
        }

        /// <summary>
        /// Loads every row regardless of series. Each child of Body becomes one ChipProduction with
        /// its eleven display attributes copied as strings; an attribute missing from an element
        /// reads as an empty string, since XmlElement.GetAttribute returns empty for absent names.
        /// </summary>
        private ObservableCollection<ChipProduction> GetAllProducts()
        {
            ObservableCollection<ChipProduction> productsList = new ObservableCollection<ChipProduction>();

            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            // Comments are dropped while reading so that a comment inside Body never reaches the
            // XmlElement cast, which would throw on it.
            xmlReaderSettings.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\GuideSelectionTable.xml", xmlReaderSettings);
            xmlDoc.Load(xmlReader);
            foreach (XmlNode xmlNode in xmlDoc.SelectSingleNode("Body").ChildNodes)
            {
                ChipProduction chipProduction = new ChipProduction();
                XmlElement xmlElement = (XmlElement)xmlNode;

                chipProduction.Name = xmlElement.GetAttribute("Name").ToString();
                chipProduction.FPPA = xmlElement.GetAttribute("FPPA").ToString();
                chipProduction.ADC = xmlElement.GetAttribute("ADC").ToString();
                chipProduction.IO = xmlElement.GetAttribute("IO").ToString();
                chipProduction.ROM = xmlElement.GetAttribute("ROM").ToString();
                chipProduction.RAM = xmlElement.GetAttribute("RAM").ToString();
                chipProduction.LCD = xmlElement.GetAttribute("LCD").ToString();
                chipProduction.PWM = xmlElement.GetAttribute("PWM").ToString();
                chipProduction.EEPROM = xmlElement.GetAttribute("EEPROM").ToString();
                chipProduction.Special = xmlElement.GetAttribute("Special").ToString();
                chipProduction.Package = xmlElement.GetAttribute("Package").ToString();

                productsList.Add(chipProduction);
            }
            xmlReader.Close();

            return productsList;
        }

        /// <summary>
        /// Runs a query inside the current series. The query is split on '+' into terms that must
        /// all match: the first term selects rows from the file, and each later term removes rows
        /// from that selection. A term that is an attribute keyword only tests that the attribute
        /// is not "--"; any other term must occur, after spaces are removed and letters uppercased,
        /// in at least one of the eleven attributes.
        /// </summary>
        private ObservableCollection<ChipProduction> GetSearchProducts(string content)
        {
            // Example: "ROM+8K" gives the terms "ROM" and "8K". An empty query gives one empty
            // term, and since every string contains the empty string, every row of the current
            // series is returned; empty terms from doubled or trailing '+' signs likewise match
            // every row.
            string[] terms = content.Trim().ToUpper().Split('+');
            ObservableCollection<ChipProduction> productsList = new ObservableCollection<ChipProduction>();

            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\GuideSelectionTable.xml", xmlReaderSettings);
            xmlDoc.Load(xmlReader);

            XmlNodeList xmlNodes = xmlDoc.SelectSingleNode("Body").ChildNodes;

            if (terms.Length > 0)
            {
                foreach (XmlNode xmlNode in xmlNodes)
                {
                    ChipProduction chipProduction = new ChipProduction();
                    XmlElement xmlElement = (XmlElement)xmlNode;
                    // Series filter: with the sentinel every row passes; otherwise the row's
                    // Series attribute must equal CurrentSeries exactly, case included.
                    if (CurrentSeries == "All (全部)" || xmlElement.GetAttribute("Series").ToString() == CurrentSeries)
                    {
                        // Keyword test on the uppercased first term. FPPA, ADC, IO, ROM, RAM, LCD,
                        // PWM and EEPROM are used as attribute names as they stand; the three
                        // Chinese keywords and PRODUCT, SPECIAL and PACKAGE map in pairs to Name,
                        // Special and Package below. A keyword never falls through to the
                        // substring test, so "ROM" finds rows that have a ROM value, not rows
                        // whose text contains ROM.
                        if (terms[0] == "FPPA" || terms[0] == "ADC" || terms[0] == "IO" || terms[0] == "ROM" || terms[0] == "RAM" || terms[0] == "LCD" || terms[0] == "PWM" || terms[0] == "EEPROM" || terms[0] == "型号" || terms[0] == "特殊功能" || terms[0] == "封装外型"
                            || terms[0] == "PRODUCT" || terms[0] == "SPECIAL" || terms[0] == "PACKAGE")
                        {
                            string attribute = terms[0];
                            if (attribute == "型号" || attribute == "PRODUCT")
                                attribute = "Name";
                            else if (attribute == "特殊功能" || attribute == "SPECIAL")
                                attribute = "Special";
                            else if (attribute == "封装外型" || attribute == "PACKAGE")
                                attribute = "Package";

                            // A row is kept when the named attribute is anything but "--", which
                            // the code treats as the feature being absent; an attribute missing
                            // from the element reads as empty and so is kept too.
                            if (xmlElement.GetAttribute(attribute).ToString() != "--")
                            {
                                chipProduction.Name = xmlElement.GetAttribute("Name").ToString();
                                chipProduction.FPPA = xmlElement.GetAttribute("FPPA").ToString();
                                chipProduction.ADC = xmlElement.GetAttribute("ADC").ToString();
                                chipProduction.IO = xmlElement.GetAttribute("IO").ToString();
                                chipProduction.ROM = xmlElement.GetAttribute("ROM").ToString();
                                chipProduction.RAM = xmlElement.GetAttribute("RAM").ToString();
                                chipProduction.LCD = xmlElement.GetAttribute("LCD").ToString();
                                chipProduction.PWM = xmlElement.GetAttribute("PWM").ToString();
                                chipProduction.EEPROM = xmlElement.GetAttribute("EEPROM").ToString();
                                chipProduction.Special = xmlElement.GetAttribute("Special").ToString();
                                chipProduction.Package = xmlElement.GetAttribute("Package").ToString();

                                productsList.Add(chipProduction);
                            }
                        }
                        else if (xmlElement.GetAttribute("Name").Replace(" ", "").ToUpper().Contains(terms[0]) || xmlElement.GetAttribute("FPPA").Replace(" ", "").ToUpper().Contains(terms[0]) ||
                            xmlElement.GetAttribute("ADC").Replace(" ", "").ToUpper().Contains(terms[0]) || xmlElement.GetAttribute("IO").Replace(" ", "").ToUpper().Contains(terms[0]) ||
                            xmlElement.GetAttribute("ROM").Replace(" ", "").ToUpper().Contains(terms[0]) || xmlElement.GetAttribute("RAM").Replace(" ", "").ToUpper().Contains(terms[0]) ||
                            xmlElement.GetAttribute("LCD").Replace(" ", "").ToUpper().Contains(terms[0]) || xmlElement.GetAttribute("PWM").Replace(" ", "").ToUpper().Contains(terms[0]) ||
                            xmlElement.GetAttribute("EEPROM").Replace(" ", "").ToUpper().Contains(terms[0]) || xmlElement.GetAttribute("Special").Replace(" ", "").ToUpper().Contains(terms[0]) ||
                            xmlElement.GetAttribute("Package").Replace(" ", "").ToUpper().Contains(terms[0]))
                        {
                            // Reached for a non-keyword first term found in at least one
                            // attribute, each compared with spaces removed and uppercased; e.g.
                            // the term "8K" matches a ROM value of "8 k".
                            chipProduction.Name = xmlElement.GetAttribute("Name").ToString();
                            chipProduction.FPPA = xmlElement.GetAttribute("FPPA").ToString();
                            chipProduction.ADC = xmlElement.GetAttribute("ADC").ToString();
                            chipProduction.IO = xmlElement.GetAttribute("IO").ToString();
                            chipProduction.ROM = xmlElement.GetAttribute("ROM").ToString();
                            chipProduction.RAM = xmlElement.GetAttribute("RAM").ToString();
                            chipProduction.LCD = xmlElement.GetAttribute("LCD").ToString();
                            chipProduction.PWM = xmlElement.GetAttribute("PWM").ToString();
                            chipProduction.EEPROM = xmlElement.GetAttribute("EEPROM").ToString();
                            chipProduction.Special = xmlElement.GetAttribute("Special").ToString();
                            chipProduction.Package = xmlElement.GetAttribute("Package").ToString();

                            productsList.Add(chipProduction);
                        }
                    }
                }
                // Each later term filters the list built above in place, so terms combine as AND.
                // Example: for "ROM+8K", rows without a ROM value were never added, and this pass
                // removes the rows in which no attribute contains "8K".
                for (int i = 1; i < terms.Length; i++)
                {
                    // Count is reread on every pass because removals shrink the list.
                    for (int j = 0; j < productsList.Count; j++)
                    {
                        if(terms[i] == "FPPA" || terms[i] == "ADC" || terms[i] == "IO" || terms[i] == "ROM" || terms[i] == "RAM" || terms[i] == "LCD" || terms[i] == "PWM" || terms[i] == "EEPROM" || terms[i] == "型号" || terms[i] == "特殊功能" 
                            || terms[i] == "封装外型" || terms[i] == "PRODUCT" || terms[i] == "SPECIAL" || terms[i] == "PACKAGE")
                        {
                            // Picks the property to test; the Chinese and English keywords for one
                            // column lead to the same property, so 型号 and PRODUCT both test Name.
                            switch (terms[i])
                            {
                                case "FPPA":
                                    if (productsList[j].FPPA == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        // Removing the item shifts the next one into position j;
                                        // stepping j back makes the loop test that position again
                                        // instead of skipping it. Example: with rows A, B, C and A
                                        // removed at j=0, j becomes -1, then 0, and B is tested
                                        // next.
                                        j--;
                                    }
                                    break;
                                case "ADC":
                                    if (productsList[j].ADC == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "IO":
                                    if (productsList[j].IO == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "ROM":
                                    if (productsList[j].ROM == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "RAM":
                                    if (productsList[j].RAM == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "LCD":
                                    if (productsList[j].LCD == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "PWM":
                                    if (productsList[j].PWM == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "EEPROM":
                                    if (productsList[j].EEPROM == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "型号":
                                    if (productsList[j].Name == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "特殊功能":
                                    if (productsList[j].Special == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "封装外型":
                                    if (productsList[j].Package == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "PRODUCT":
                                    if (productsList[j].Name == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "SPECIAL":
                                    if (productsList[j].Special == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                                case "PACKAGE":
                                    if (productsList[j].Package == "--")
                                    {
                                        productsList.Remove(productsList[j]);
                                        j--;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Non-keyword term: a row stays if any of its eleven properties,
                            // normalised as in the first pass, contains the term.
                            if (!(productsList[j].Name.Replace(" ", "").ToUpper().Contains(terms[i]) || productsList[j].FPPA.Replace(" ", "").ToUpper().Contains(terms[i]) ||
                            productsList[j].ADC.Replace(" ", "").ToUpper().Contains(terms[i]) || productsList[j].IO.Replace(" ", "").ToUpper().Contains(terms[i]) ||
                            productsList[j].ROM.Replace(" ", "").ToUpper().Contains(terms[i]) || productsList[j].RAM.Replace(" ", "").ToUpper().Contains(terms[i]) ||
                            productsList[j].LCD.Replace(" ", "").ToUpper().Contains(terms[i]) || productsList[j].PWM.Replace(" ", "").ToUpper().Contains(terms[i]) ||
                            productsList[j].EEPROM.Replace(" ", "").ToUpper().Contains(terms[i]) || productsList[j].Special.Replace(" ", "").ToUpper().Contains(terms[i]) ||
                            productsList[j].Package.Replace(" ", "").ToUpper().Contains(terms[i])))
                            {
                                productsList.Remove(productsList[j]);
                                j--;
                            }
                        }
                    }
                }
            }

            xmlReader.Close();

            return productsList;
        }

        /// <summary>
        /// Loads only the rows whose Series attribute equals the key; the comparison is exact and
        /// case-sensitive, so the bare key set in SeriesSelectChanged must be spelled as in the
        /// file's Series attributes.
        /// </summary>
        private ObservableCollection<ChipProduction> GetSeriesProducts(string series)
        {
            ObservableCollection<ChipProduction> productsList = new ObservableCollection<ChipProduction>();

            XmlDocument xmlDoc = new XmlDocument();
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.IgnoreComments = true;
            XmlReader xmlReader = XmlReader.Create("Asserts\\GuideSelectionTable.xml", xmlReaderSettings);
            xmlDoc.Load(xmlReader);
            foreach (XmlNode xmlNode in xmlDoc.SelectSingleNode("Body").ChildNodes)
            {
                ChipProduction chipProduction = new ChipProduction();
                XmlElement xmlElement = (XmlElement)xmlNode;

                if(xmlElement.GetAttribute("Series").ToString() == series)
                {
                    chipProduction.Name = xmlElement.GetAttribute("Name").ToString();
                    chipProduction.FPPA = xmlElement.GetAttribute("FPPA").ToString();
                    chipProduction.ADC = xmlElement.GetAttribute("ADC").ToString();
                    chipProduction.IO = xmlElement.GetAttribute("IO").ToString();
                    chipProduction.ROM = xmlElement.GetAttribute("ROM").ToString();
                    chipProduction.RAM = xmlElement.GetAttribute("RAM").ToString();
                    chipProduction.LCD = xmlElement.GetAttribute("LCD").ToString();
                    chipProduction.PWM = xmlElement.GetAttribute("PWM").ToString();
                    chipProduction.EEPROM = xmlElement.GetAttribute("EEPROM").ToString();
                    chipProduction.Special = xmlElement.GetAttribute("Special").ToString();
                    chipProduction.Package = xmlElement.GetAttribute("Package").ToString();

                    productsList.Add(chipProduction);
                }
            }
            xmlReader.Close();

            return productsList;
        }
    }

   
}
