/*
 * Builds XML elements describing the local machine. SystemInfo.ComputerInfo appends child elements
 * to a caller-supplied node. It takes their values from a ComputerInfoEx that is created on first
 * use and kept for later calls. ComputerInfoEx gathers everything in its field initializers and
 * constructor from SystemInformation, Environment, Dns and the WMI helpers in SystemInfoMn,
 * logging instead of throwing when a step fails. The AddNode overloads turn long and DateTime
 * values into text and all end in the string overload, which creates and appends the element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Net;

namespace ralraRex.Communication
{
    /// <summary>
    /// Сведения о компьютере в виде узлов XML.
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Created on the first ComputerInfo call and reused, so later calls write the same
        /// snapshot; only CurrentDate is read anew.
        /// </summary>
        private ComputerInfoEx computerInfo;

        public void ComputerInfo(XmlDocument doc, XmlNode root)
        {
            if (computerInfo == null)
            {
                computerInfo = new ComputerInfoEx();
            }

            AddNode(doc, root, "CurrentDate", System.DateTime.Now);
            AddNode(doc, root, "UserName", computerInfo.UserName);
            AddNode(doc, root, "ComputerName", computerInfo.ComputerName);
            
            // Int values bind to the Int64 overload and are written with ToString.
            AddNode(doc, root, "ScreenWidth", computerInfo.ScreenWidth);
            AddNode(doc, root, "ScreenHeight", computerInfo.ScreenHeight);
            AddNode(doc, root, "OperatingSystem", computerInfo.OperatingSystem.ToString());
            AddNode(doc, root, "NetVersion", computerInfo.NetVersion.ToString());

            AddNode(doc, root, "LogicalDrives", computerInfo.DriverList);
            AddNode(doc, root, "TotalMemory", computerInfo.TotalMemory);
            AddNode(doc, root, "CpuName", computerInfo.CpuName);
            AddNode(doc, root, "CpuSpeed", computerInfo.CpuSpeed);

            // Each address gets its own IPAddress element, so the element name repeats; an empty
            // list writes none.
            foreach (IPAddress ip in computerInfo.IpList)
            {
                AddNode(doc, root, "IPAddress", ip.ToString());
            }

            {
                // A null value binds to the string overload, because the other overloads take
                // value types; this gives an empty container element.
                XmlNode drivers = AddNode(doc, root, "Drivers", null);
                foreach (SystemInfoMn.DiskInfo di in computerInfo.Drivers)
                {
                    // Integer division truncates: a disk of 2147483648 bytes gives 2048, and
                    // anything under 1 MB gives 0.
                    int MB = 1024 * 1024;
                    XmlNode driversNode = AddNode(doc, drivers, "Drive", null);

                    // The name is always the literal "c"; the constructor collects only drive C:.
                    AddNode(doc, driversNode, "Name", "c");
                    AddNode(doc, driversNode, "SizeMb", di.Size / MB);
                    AddNode(doc, driversNode, "FreeMb", di.FreeSpace / MB);
                }
            }
        }

        protected XmlNode AddNode(XmlDocument doc, XmlNode root, string nodeName, Int64 nodeValue)
        {
            return AddNode(doc, root, nodeName, nodeValue.ToString());
        }
        protected XmlNode AddNode(XmlDocument doc, XmlNode root, string nodeName, DateTime nodeValue)
        {
            // MinValue means no date: nothing is appended and null is returned.
            if (nodeValue == DateTime.MinValue)
            {
                return null;
            }
            else
            {
                return AddNode(doc, root, nodeName, SqlDate(nodeValue));
            }
        }

        protected string SqlDate(DateTime date)
        {
            // MaxValue maps to null text, so the element is still created, with null passed as its
            // text.
            if (date == DateTime.MaxValue)
            {
                return null;
            }

            // Pattern: a four-digit year, month and day, a literal T, then 24-hour time to the
            // second, with no fraction or offset.
            return date.ToString("yyyy-MM-ddTHH:mm:ss");
        }


        protected XmlNode AddNode(XmlDocument doc, XmlNode root, string nodeName, string nodeValue)
        {
            // A null namespace URI creates the element in no namespace; the new element becomes
            // the last child of root.
            XmlNode result = doc.CreateNode(XmlNodeType.Element, nodeName, null);
            result.InnerText = nodeValue;
            root.AppendChild(result);

            return result;
        }
    }

    /// <summary>
    /// Расширенные данные о машине.
    /// </summary>
    public class ComputerInfoEx
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these values are read once at
        /// creation and lie outside the try block below.
        /// </summary>
        string userName = SystemInformation.UserName;
        string computerName = SystemInformation.ComputerName;
        /// <summary>
        /// WorkingArea is the primary display's desktop area without taskbars, so it can be smaller
        /// than the screen resolution.
        /// </summary>
        int screenWidth = SystemInformation.WorkingArea.Width;
        int screenHeight = SystemInformation.WorkingArea.Height;
        OperatingSystem operatingSystem = Environment.OSVersion;
        Version netVersion = Environment.Version;

        private List<IPAddress> ipList = new List<IPAddress>();

        private string driverList;
        private List<SystemInfoMn.DiskInfo> drivers = new List<SystemInfoMn.DiskInfo>();

        private long totalMemory;
        private string cpuName;
        private string cpuSpeed;

        public ComputerInfoEx()
        {
            // One try covers every step: an exception in any step skips all later steps and leaves
            // their fields at defaults (empty lists, null or 0).
            try
            {
                var sb = new StringBuilder();
                foreach (string drive in Environment.GetLogicalDrives())
                {
                    // The separator goes before every drive except the first: C:\ and D:\ give
                    // "C:\, D:\".
                    if (sb.Length != 0) sb.Append(", ");
                    sb.Append(drive);
                }

                driverList = sb.ToString();

                {
                    // Only drive C: is queried; the disk helper returns zeros on failure instead
                    // of throwing.
                    var disk = SystemInfoMn.GetDiskInfo("C:");
                    drivers.Add(disk);
                }

                {
                    var cpu = SystemInfoMn.GetComputerInfo();
                    totalMemory = cpu.TotalMemory;
                    cpuSpeed = cpu.CpuSpeed;
                    cpuName = cpu.CpuName;
                    // CpuName is null when WMI gave no value, so it is trimmed only when present.
                    if (cpuName != null)
                    {
                        cpuName = cpuName.Trim();
                    }

                }


                {
                    string hostName = Dns.GetHostName();
                    // Every address resolved for the local host name is kept, of whatever address
                    // family.
                    IPAddress[] adresses = Dns.GetHostAddresses(hostName);
                    foreach (IPAddress ip in adresses)
                    {
                        ipList.Add(ip);
                    }
                }
            }
            catch (Exception e)
            {

                // Only the message is logged; the object stays usable with whatever was collected
                // before the failure.
                ralraRex.MetaData.Core.Logger.Info(String.Format("ComputerInfoEx:{0}", e.Message));
            }
        }
       
        /// <summary>
        /// Returns the internal list itself, so changes made by callers affect this object.
        /// </summary>
        public List<IPAddress> IpList
        {
            get { return ipList; }
        }
        public long TotalMemory
        {
            get { return totalMemory; }
        }

        public string CpuName
        {
            get { return cpuName; }
        }

        public string CpuSpeed
        {
            get { return cpuSpeed; }
        }

        public string DriverList
        {
            get { return driverList; }
        }
        public List<SystemInfoMn.DiskInfo> Drivers
        {
            get { return drivers; }
        }
        public string UserName
        {
            get { return userName; }
        }
        public string ComputerName
        {
            get { return computerName; }
        }
        public int ScreenWidth
        {
            get { return screenWidth; }
        }
        public int ScreenHeight
        {
            get { return screenHeight; }
        }
        public OperatingSystem OperatingSystem
        {
            get { return operatingSystem; }
        }
        public Version NetVersion
        {
            get { return netVersion; }
        }

    }
}
