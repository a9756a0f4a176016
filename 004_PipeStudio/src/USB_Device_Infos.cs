/*
 * Finds USB serial adapters through WMI by scanning each Win32_PnPEntity whose DeviceID contains a
 * USB\VID_xxxx&PID_xxxx id and whose name carries a "(COMn)" tag. Enumerate_Devices collects one
 * entry per such device with its VID, PID, port and name. GetSerialPortName instead looks for the
 * first device with a given VID and PID and returns its port, trying the caption when the name has
 * no tag. Both parse the id the same way: split on backslashes, split the second segment on '&',
 * and take the four characters after VID_ and PID_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace PipeStudio
{
    public class USB_Device_Infos
    {
        public string VID;
        public string PID;
        public string SerialPortName;
        public string DeviceName;
        /// <summary>
        /// Starts false; neither method in this class sets it.
        /// </summary>
        public bool Checked;

        public USB_Device_Infos()
        {
            VID = "";
            PID = "";
            SerialPortName = "";
            DeviceName = "";
            Checked = false;
        }

        /// <summary>
        /// For example: VID[1234],PID[ABCD]: COM5.
        /// </summary>
        public override string ToString()
        {
            return "VID[" + VID + "],PID[" + PID + "]: " + SerialPortName;
        }

        public static List<USB_Device_Infos> Enumerate_Devices()
        {
            // Mono has no WMI (the searcher's constructor throws NotImplementedException): the list
            // is then empty, and callers fall back to SerialPort.GetPortNames() or "COM0".
            if (Type.GetType("Mono.Runtime") != null)
                return new List<USB_Device_Infos>();

            var searcher = new ManagementObjectSearcher("root\\CIMV2",
            "SELECT * FROM Win32_PnPEntity");
            ManagementObjectCollection collection = searcher.Get();

            List<USB_Device_Infos> ret = new List<USB_Device_Infos>();

            foreach (var device in collection.Cast<ManagementObject>())
            {
                var deviceId = (string)device.GetPropertyValue("DeviceID");

                var name = (string)device.GetPropertyValue("Name");

                // The pattern needs uppercase hex digits; it is not anchored, so it can match
                // anywhere inside the id.
                if(Regex.IsMatch(deviceId, "USB\\\\VID_[A-F0-9]{4}&PID_[A-F0-9]{4}"))
                {
                    // For example, USB\VID_1234&PID_ABCD\5&2A&0 splits into USB, VID_1234&PID_ABCD
                    // and the instance part, and index 1 is the VID/PID segment.
                    var splitId = deviceId.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                    if (splitId != null && splitId.Length > 1)
                    {
                        var splitDev = splitId[1].Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);

                        // Exactly two parts are required, so an id with an extra segment such as
                        // &MI_00 is skipped.
                        if (splitDev != null && splitDev.Length == 2)
                        {
                            string PID = "";
                            string VID = "";

                            foreach(string s in splitDev)
                            {
                                if(Regex.IsMatch(s, "VID_"))
                                {
                                    // Takes the four characters after the prefix, e.g. VID_1234
                                    // gives 1234; this relies on the part starting with that
                                    // prefix.
                                    VID = s.Substring(4, 4);
                                }else if(Regex.IsMatch(s, "PID_"))
                                {
                                    PID = s.Substring(4, 4);
                                }
                            }

                            if (PID != "" && VID != "")
                            {
                                // A name such as "USB Serial Port (COM5)" gives one match; with no
                                // match or several matches the device is left out.
                                var matches = Regex.Matches(name, "\\(COM[0-9]+\\)");

                                if(matches != null && matches.Count == 1)
                                {
                                    // Trimming the parentheses from "(COM5)" leaves COM5.
                                    string portname = matches[0].Value.Trim(new char[] { '(', ')' });

                                    USB_Device_Infos infos = new USB_Device_Infos { SerialPortName = portname, PID = PID, VID = VID, DeviceName = name };

                                    // Devices that share a VID and PID are each added, one entry
                                    // per port.
                                    ret.Add(infos);

                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns an empty string when no matching device has a single COM tag in its name or
        /// caption.
        /// </summary>
        public static string GetSerialPortName(string VID, string PID)
        {
            string ret = "";

            var searcher = new ManagementObjectSearcher("root\\CIMV2",
            "SELECT * FROM Win32_PnPEntity");
            foreach (var device in searcher.Get().Cast<ManagementObject>())
            {
                var deviceId = (string)device.GetPropertyValue("DeviceID");

                var name = (string)device.GetPropertyValue("Name");

                var caption = (string)device.GetPropertyValue("Caption");

                var cid = device.GetPropertyValue("ClassGuid");
                var compid = device.GetPropertyValue("CompatibleID");
                var creationclassname = device.GetPropertyValue("CreationClassName");
                var description = device.GetPropertyValue("Description");
                var error = device.GetPropertyValue("ErrorDescription");
                var hid = device.GetPropertyValue("HardwareID");
                var manu = device.GetPropertyValue("Manufacturer");
                var pnp = device.GetPropertyValue("PNPClass");
                var pnpid = device.GetPropertyValue("PNPDeviceID");
                var service = device.GetPropertyValue("Service");
                var status = device.GetPropertyValue("Status");
                var sccn = device.GetPropertyValue("SystemCreationClassName");
                var sysname = device.GetPropertyValue("SystemName");

                if (Regex.IsMatch(deviceId, "USB\\\\VID_[A-F0-9]{4}&PID_[A-F0-9]{4}"))
                {
                    var splitId = deviceId.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                    if (splitId != null && splitId.Length > 1)
                    {
                        var splitDev = splitId[1].Split(new string[] { "&" }, StringSplitOptions.RemoveEmptyEntries);

                        if (splitDev != null && splitDev.Length == 2)
                        {
                            string _pid = "";
                            string _vid = "";

                            foreach (string s in splitDev)
                            {
                                if (Regex.IsMatch(s, "VID_"))
                                {
                                    _vid = s.Substring(4, 4);
                                }
                                else if (Regex.IsMatch(s, "PID_"))
                                {
                                    _pid = s.Substring(4, 4);
                                }
                            }

                            // Compared as exact, case-sensitive strings, so callers must pass the
                            // same four uppercase hex digits that appear in the DeviceID.
                            if (_pid == PID && _vid == VID)
                            {
                                var matches = Regex.Matches(name, "\\(COM[0-9]+\\)");

                                if (matches != null && matches.Count == 1)
                                {
                                    ret = matches[0].Value.Trim(new char[] { '(', ')' });

                                    // Stops at the first device that yields a port; a matching
                                    // device with no tag in either name or caption lets the scan
                                    // go on to later devices.
                                    break;
                                }
                                else
                                {
                                    // Falls back to the caption when the name has no single COM
                                    // tag.
                                    matches = Regex.Matches(caption, "\\(COM[0-9]+\\)");

                                    if (matches != null && matches.Count == 1)
                                    {
                                        ret = matches[0].Value.Trim(new char[] { '(', ')' });

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }
    }
}
