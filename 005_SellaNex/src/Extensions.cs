using SellaNex.Data;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SellaNex
{
    public struct FlattenArraysRekeying
    {
        public string DefaultIdRekey { get; set; }
        public Dictionary<string, string> Rekeys { get; set; }
    }

    public static class SellaNexHelper
    {
        /// <summary>
        /// This flattens objects keyed by numeric IDs into arrays. Each property name is parsed as
        /// a ulong and written into the child under the rekey name for contName, or under
        /// DefaultIdRekey when there is none. It recurses into nested objects whose keys are
        /// numeric. A non-numeric property name makes ulong.Parse throw. A null input gives an
        /// empty array.
        /// </summary>
        public static JToken FlattenArrays(this JToken input, string contName, FlattenArraysRekeying rekeyingOptions)
        {
            if (input == null)
                return new JArray();
            // The children are copied into a list first, because the loop writes into the same
            // tokens while walking them.
            List<JToken> children = new List<JToken>(input.Children());
            JArray outputArray = new JArray();

            for (int i = 0; i < children.Count; i++)
            {
                JProperty pProp = children[i] as JProperty;
                if (pProp != null)
                {
                    JToken child = pProp.Value;
                    // Arrays that sit directly under a numeric key are dropped from the output.
                    if (child is JArray)
                        continue;

                    if (rekeyingOptions.Rekeys == null || !rekeyingOptions.Rekeys.ContainsKey(contName))
                    {
                        // The key has to parse as ulong. A key such as "abc" throws
                        // FormatException here.
                        child[rekeyingOptions.DefaultIdRekey] = ulong.Parse(pProp.Name);
                    }
                    else
                    {
                        child[rekeyingOptions.Rekeys[contName]] = ulong.Parse(pProp.Name);
                    }

                    List<JToken> grandChildren = new List<JToken>(child.Children());
                    for (int j = 0; j < grandChildren.Count; j++)
                    {
                        // This is a hard cast. A grandchild that is not a property, such as an
                        // array element, throws InvalidCastException.
                        JProperty gcProp = (JProperty)grandChildren[j];
                        if (gcProp.Value is JContainer)
                        {
                            bool containsNumeric = false;
                            var ggChildren = new List<JToken>(gcProp.Value.Children());
                            for (int k = 0; k < ggChildren.Count; k++)
                            {
                                JProperty gccProp = ggChildren[k] as JProperty;
                                if (gccProp != null)
                                {
                                    ulong result;
                                    if (ulong.TryParse(gccProp.Name, out result))
                                    {
                                        containsNumeric = true;
                                        break;
                                    }
                                }
                            }

                            if (containsNumeric)
                            {
                                // Only the first numeric-named property is needed to treat the
                                // whole container as an ID map to flatten.
                                child[gcProp.Name] = gcProp.Value.FlattenArrays(gcProp.Name, rekeyingOptions);
                            }
                        }
                    }

                    outputArray.Add(child);
                }
                else
                {
                    List<JToken> grandChildren = new List<JToken>(children[i].Children());
                    for (int j = 0; j < grandChildren.Count; j++)
                    {
                        // This is a hard cast, which requires the non-property child to be an
                        // object.
                        JProperty prop = (JProperty)grandChildren[j];
                        if (prop.Value is JContainer)
                        {
                            var firstProp = children[i][prop.Name].First;
                            if (firstProp != null)
                            {
                                JProperty firstPropFirstChild = firstProp as JProperty;
                                if (firstPropFirstChild != null)
                                {
                                    ulong result;
                                    // Only the first key is tested. The container is taken as an
                                    // ID map when that key parses as a number.
                                    if (ulong.TryParse(firstPropFirstChild.Name, out result))
                                    {
                                        children[i][prop.Name] = prop.Value.FlattenArrays(prop.Name, rekeyingOptions);
                                        continue;
                                    }
                                }
                            }

                            // Otherwise the code looks one level deeper and flattens any
                            // grand-child containers whose own first key is numeric.
                            foreach (var grandChild in children[i][prop.Name])
                            {
                                if (grandChild == null)
                                    continue;

                                JProperty grandChildProp = grandChild as JProperty;
                                if (grandChildProp == null)
                                    continue;

                                var grandChildPropFirstChild = grandChildProp.Value as JContainer;
                                if (grandChildPropFirstChild == null)
                                    continue;

                                JProperty grandChildPropFirstChildFirstChild = grandChildPropFirstChild.First as JProperty;
                                if (grandChildPropFirstChildFirstChild == null)
                                    continue;

                                ulong result;
                                if(ulong.TryParse(grandChildPropFirstChildFirstChild.Name, out result))
                                {
                                    children[i][prop.Name][grandChildProp.Name] = grandChildProp.Value.FlattenArrays(grandChildProp.Name, rekeyingOptions);
                                }
                            }
                        }
                    }

                    outputArray.Add(children[i]);
                }
            }

            return outputArray;
        }

        public static string WithMaxLength(this string value, int maxLength)
        {
            // A null value stays null. The string is cut only when it is longer than maxLength,
            // and a negative maxLength throws.
            return value?.Substring(0, Math.Min(value.Length, maxLength));
        }
        /// <summary>
        /// Determines if given fire item type is actually a device 
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool IsDevice(FireItem item)
        {
            // This range check runs directly on the numeric values of FireItem, so renumbering the
            // enum changes which items count as devices.
            return ( (int)item >= 132 && (int)item <= 136 || (int)item >= 145 && (int)item <= 146 );
        }

        /// <summary>
        /// Composes the unique ID for a panel
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <returns></returns>
        public static ulong ComposePanelUId(ulong systemId, uint panelId)
        {
            // The panelId must be below 1000. Example: system 42, panel 3 gives 42003.
            return (systemId * 1000) + panelId;
        }

        /// <summary>
        /// Decomposes the systemId and panelId from the given unique ID
        /// </summary>
        /// <param name="panelUId"></param>
        /// <returns>(systemId, panelId)</returns>
        public static (ulong, uint) DecomposePanelUId(ulong panelUId)
        {
            // The system part is cast to uint even though it returns as ulong, so values of 2^32
            // or more lose their high bits.
            return ((uint)(panelUId / 1000), (uint)(panelUId % 1000));
        }

        /// <summary>
        /// Composes a loop's unique Id
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="loopTypeIdx"></param>
        /// <returns></returns>
        public static ulong ComposeLoopUId(ulong systemId, uint panelId, uint loopTypeIdx)
        {
            // Layout: system * 10^8 + panel * 10^5 + loopTypeIdx. Panel must be below 1000 and
            // loopTypeIdx below 100000.
            return (systemId * 100000000) + panelId * 100000ul + loopTypeIdx;
        }

        /// <summary>
        /// Decomposes the loopUId
        /// </summary>
        /// <param name="loopUId"></param>
        /// <returns>(systemId, panelId, loopTypeIdx)</returns>
        public static (ulong, uint, uint) DecomposeLoopUId(ulong loopUId)
        {
            return ((uint)(loopUId / 100000000), (uint)((loopUId % 100000000) / 100000), (uint)(loopUId % 100000));
        }

        public static uint ComposeLoopTypeIdx(uint loopType, uint loopIdx)
        {
            // A loop type of 132 is stored as 0. That makes the UId of a plain point the same as
            // the one POINT builds with type 0 in ComposePointUIdByFireItem. loopIdx must stay
            // below 100 or it runs into the type digits. Example: type 140, idx 3 gives 14003.
            return ((loopType == 132 ? 0 : loopType) * 100 + loopIdx);
        }

        public static (uint ift, uint loopIdx) DecomposeLoopTypeIdx(uint loopTypeIdx)
        {
            // Type 132 comes back as 0, because ComposeLoopTypeIdx stored it that way.
            return (loopTypeIdx / 100, loopTypeIdx % 100);
        }

        /// <summary>
        /// Composes a Unique ID for a point
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="loopTypeIdx"></param>
        /// <param name="pointId"></param>
        /// <returns></returns>
        public static ulong ComposePointUId(ulong systemId, uint panelId, uint loopTypeIdx, uint pointId)
        {
            // Point UId layout: systemId * 10^11, then panelId in the next 3 digits, loopTypeIdx
            // in the next 5, pointId in the last 3. Example: system 7, panel 2, loopTypeIdx 101,
            // point 5 gives 700200101005. Each part must stay below its width (panel < 1000,
            // loopTypeIdx < 100000, point < 1000) or it spills into the part above.
            return (systemId * 100000000000) + (panelId * 100000000ul) + (loopTypeIdx * 1000ul) + (pointId);
        }

        /// <summary>
        /// Decomposes a pointUId into its member parts
        /// </summary>
        /// <param name="pointUId"></param>
        /// <returns>(systemId, panelId, loopTypeId, pointId)</returns>
        public static (ulong systemId, uint panelId, uint fireItemRelativeIdx, uint pointRelativeId) DecomposePointUId(ulong pointUId)
        {
            // The system part is cast to uint, so a systemId of 2^32 or more will not round-trip
            // through compose and decompose.
            return ((uint)(pointUId / 100000000000),
                    (uint)((pointUId % 100000000000) / 100000000),
                    (uint)((pointUId % 100000000) / 1000),
                    (uint)(pointUId % 1000));
        }

        /// <summary>
        /// Composes a unique ID for a FireItem.IFM4IO
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="pointId">Terminal number</param>
        /// <returns></returns>
        public static ulong ComposeIFM4IOUId(ulong systemId, uint panelId, uint pointId)
        {
            // The linear terminal is split into a loop index (terminal / 4) and a position in that
            // loop (terminal % 4). DecomposeIFM4IOUId undoes the split.
            return ComposePointUId(systemId, panelId, ComposeLoopTypeIdx((uint)FireItem.IFM4IO, pointId / 4), pointId % 4);
        }

        public static (ulong, uint, uint, uint) DecomposeIFM4IOUId(ulong ifm4ioUId)
        {
            ulong systemId = (uint)(ifm4ioUId / 100000000000);
            uint panelId = (uint)((ifm4ioUId % 100000000000) / 100000000);
            uint loopTypeId = (uint)FireItem.IFM4IO;
            // Only the lowest digit of loopTypeIdx, the loop index, is read back, so the terminal
            // is rebuilt as loopIdx * 4 + slot. Example: terminal 6 composes to loop 1, slot 2,
            // and 2 + 1 * 4 gives 6 again. A loop index of 10 or more (terminal 40 and up) loses
            // its tens digit here.
            uint pointId = (uint)((ifm4ioUId % 1000)) + (uint)(((ifm4ioUId / 1000) % 10) * 4);
            return (systemId, panelId, loopTypeId, pointId);
        }

        /// <summary>
        /// Composes a unique ID for an IFM4R
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="pointId"></param>
        /// <returns></returns>
        public static ulong ComposeIFM4RUId(ulong systemId, uint panelId, uint pointId)
        {
            return ComposePointUId(systemId, panelId, ComposeLoopTypeIdx((uint)FireItem.IFM4R, pointId / 4), pointId % 4);
        }

        public static (ulong, uint, uint, uint) DecomposeIFM4RUId(ulong ifm4rUId)
        {
            ulong systemId = (uint)(ifm4rUId / 100000000000);
            uint panelId = (uint)((ifm4rUId % 100000000000) / 100000000);
            uint loopTypeId = (uint)FireItem.IFM4R;
            uint pointId = (uint)((ifm4rUId % 1000)) + (uint)(((ifm4rUId / 1000) % 10) * 4);
            return (systemId, panelId, loopTypeId, pointId);
        }

        /// <summary>
        /// Composes a unique ID for a PSU
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="pointId">Terminal number</param>
        /// <returns></returns>
        public static ulong ComposePSUUId(ulong systemId, uint panelId, uint pointId)
        {
            // PSU terminals come in groups of 3, not 4. The divisor must match the one in
            // DecomposePSUUId.
            return ComposePointUId(systemId, panelId, ComposeLoopTypeIdx((uint)FireItem.PSU, pointId / 3), pointId % 3);
        }

        public static (ulong, uint, uint, uint) DecomposePSUUId(ulong psuUId)
        {
            ulong systemId = (uint)(psuUId / 100000000000);
            uint panelId = (uint)((psuUId % 100000000000) / 100000000);
            uint loopTypeId = (uint)FireItem.PSU;
            // This rebuilds terminal = loopIdx * 3 + slot, which is the reverse of the split in
            // ComposePSUUId.
            uint pointId = (uint)((psuUId % 1000)) + (uint)(((psuUId / 1000) % 10) * 3);
            return (systemId, panelId, loopTypeId, pointId);
        }

        /// <summary>
        /// Composes a unique ID for a FireItem.IFM16IO
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="pointId">Terminal number</param>
        /// <returns></returns>
        public static ulong ComposeIFM16IOUId(ulong systemId, uint panelId, uint pointId)
        {
            // The loop index is terminal / 16, and the decoder reads back only one digit of it, so
            // only terminals below 160 round-trip.
            return ComposePointUId(systemId, panelId, ComposeLoopTypeIdx((uint)FireItem.IFM16IO, pointId / 16), pointId % 16);
        }

        public static (ulong, uint, uint, uint) DecomposeIFM16IOUId(ulong ifm16ioUId)
        {
            ulong systemId = (uint)(ifm16ioUId / 100000000000);
            uint panelId = (uint)((ifm16ioUId % 100000000000) / 100000000);
            uint loopTypeId = (uint)FireItem.IFM16IO;
            uint pointId = (uint)((ifm16ioUId % 1000)) + (uint)(((ifm16ioUId / 1000) % 10) * 16);
            return (systemId, panelId, loopTypeId, pointId);
        }

        /// <summary>
        /// Composes a zone's unique ID
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        public static ulong ComposeZoneUId(ulong systemId, uint panelId, uint zoneId)
        {
            // Zone must be below 10000 and panel below 1000. Example: system 1, panel 2, zone 15
            // gives 10020015.
            return (systemId * 10000000) + (panelId * 10000ul) + (zoneId);
        }

        /// <summary>
        /// Decomposes a unique Id for a zone into its members
        /// </summary>
        /// <param name="zoneUId"></param>
        /// <returns>(systemId, panelId, zoneId)</returns>
        public static (ulong, uint, uint) DecomposeZoneUId(ulong zoneUId)
        {
            return ((uint)(zoneUId / 10000000), (uint)((zoneUId % 10000000) / 10000), (uint)(zoneUId % 10000));
        }

        /// <summary>
        /// Composes a unique ID for a Group
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public static ulong ComposeGroupUId(ulong systemId, uint panelId, uint groupId)
        {
            // Group must be below 1000 and panel below 1000.
            return (systemId * 1000000) + (panelId * 1000ul) + groupId;
        }

        /// <summary>
        /// Decomposes a groupUId into its member parts
        /// </summary>
        /// <param name="groupUId"></param>
        /// <returns>(systemId, panelId, groupId)</returns>
        public static (ulong systemId, uint panelId, uint relativeId) DecomposeGroupUId(ulong groupUId)
        {
            return ((uint)(groupUId / 1000000), (uint)((groupUId % 1000000) / 1000), (uint)(groupUId % 1000));
        }

        /// <summary>
        /// Composes a UID for a timer
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="timerId"></param>
        /// <returns></returns>
        public static ulong ComposeTimerUId(ulong systemId, uint panelId, uint timerId)
        {
            // Timer must be below 100 and panel below 1000. Extinguishers, audio timers and audio
            // sources use the same layout.
            return (systemId * 100000) + (panelId * 100ul) + (timerId);
        }

        /// <summary>
        /// Decomposes a unique ID for a timer into its member parts
        /// </summary>
        /// <param name="timerUId"></param>
        /// <returns>(systemId, panelId, timerId)</returns>
        public static (ulong systemId, uint panelId, uint relativeId) DecomposeTimerUId(ulong timerUId)
        {
            return ((uint)(timerUId / 100000), (uint)((timerUId % 100000) / 100), (uint)(timerUId % 100));
        }

        /// <summary>
        /// Composes an extinguisher's UID
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="extinguisherId"></param>
        /// <returns></returns>
        public static ulong ComposeExtinguisherUId(ulong systemId, uint panelId, uint extinguisherId)
        {
            // The extinguisher number is stored 96 lower than it is given, so an extinguisherId of
            // 96 takes the slot of timer 0. With a panel of 0, an extinguisherId below 96 wraps
            // the unsigned result. DecomposeExtinguisherUId adds the 96 back.
            return (systemId * 100000) + (panelId * 100ul) + extinguisherId - 96;
        }

        /// <summary>
        /// Decomposes an extinguisher's UID
        /// </summary>
        /// <param name="extinguisherUId"></param>
        /// <returns></returns>
        public static (ulong systemId, uint panelId, uint relativeId) DecomposeExtinguisherUId(ulong extinguisherUId)
        {
            return ((uint)(extinguisherUId / 100000), (uint)((extinguisherUId % 100000) / 100), (uint)(extinguisherUId % 100) + 96);
        }

        /// <summary>
        /// Composes a unique Id for any fire device or point
        /// </summary>
        /// <param name="deviceType"></param>
        /// <param name="itemType"></param>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="pointId"></param>
        /// <param name="loopId">The loop Id for the device, if the pointId is not enough to uniquely identify the point...
        /// e.g. MICRO Panels which have multiple loops 'share' terminals ('slots'), loopId for these points must be specified.
        /// </param>
        /// <returns></returns>
        public static ulong ComposePointUIdByFireItem(FireDeviceType deviceType, FireItem itemType, ulong systemId, uint panelId, uint pointId, int loopId = -1)
        {
            switch (itemType)
            {
                case FireItem.POINT:
                    // Plain points use loop type 0. When no loopId is passed (the -1 default),
                    // loop 1 is used.
                    return ComposePointUId(systemId, panelId, SellaNexHelper.ComposeLoopTypeIdx(0, loopId < 0 ? 1 : (uint)loopId), pointId);
                case FireItem.IFM4IO:
                    if (deviceType == FireDeviceType.MICRO)
                        return ComposePointUId(systemId, panelId, SellaNexHelper.ComposeLoopTypeIdx((uint)itemType, SellaNexHelper.Micro_LinearTerminalToSlot(itemType, pointId).Item1), SellaNexHelper.Micro_LinearTerminalToSlot(itemType, pointId).Item2);
                    else
                        return SellaNexHelper.ComposeIFM4IOUId(systemId, panelId, pointId);
                case FireItem.IFM4R:
                    if (deviceType == FireDeviceType.MICRO)
                        return ComposePointUId(systemId, panelId, SellaNexHelper.ComposeLoopTypeIdx((uint)itemType, SellaNexHelper.Micro_LinearTerminalToSlot(itemType, pointId).Item1), SellaNexHelper.Micro_LinearTerminalToSlot(itemType, pointId).Item2);
                    else
                        return SellaNexHelper.ComposeIFM4RUId(systemId, panelId, pointId);
                case FireItem.PSU:
                    return SellaNexHelper.ComposePSUUId(systemId, panelId, pointId);
                case FireItem.IFM16IO:
                    return SellaNexHelper.ComposeIFM16IOUId(systemId, panelId, pointId);
                default:
                    // Any item type outside the cases above and outside 145–146 has no UId and
                    // returns 0. Callers have to treat 0 as "not composable".
                    if ((int)itemType < 145 || (int)itemType > 146)
                        return 0;
                    // Types 145–146 go through the MICRO slot mapping, which throws
                    // NotImplementedException for every item except L_POINT, T_POINT, IFM4IO and
                    // IFM4R.
                    return ComposePointUId(systemId, panelId, SellaNexHelper.ComposeLoopTypeIdx((uint)itemType, SellaNexHelper.Micro_LinearTerminalToSlot(itemType, pointId).Item1), SellaNexHelper.Micro_LinearTerminalToSlot(itemType, pointId).Item2);

            }
        }

        /// <summary>
        /// Composes a unique Id for an audio zone
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="audioZoneId"></param>
        /// <returns></returns>
        public static ulong ComposeAudioZoneUId(ulong systemId, uint audioZoneId)
        {
            // The audio zone must be below 10000, and audio zones carry no panel part.
            return (systemId * 10000) + audioZoneId;
        }

        /// <summary>
        /// Decomposes a unique Id for an audio zone
        /// </summary>
        /// <param name="audioZoneUId"></param>
        /// <returns>(systemId, audioZoneId)</returns>
        public static (ulong systemId, uint zone) DecomposeAudioZoneUId(ulong audioZoneUId)
        {
            return ((uint)(audioZoneUId / 10000), (uint)(audioZoneUId % 10000));
        }

        /// <summary>
        /// Composes a unique Id for an audio sector
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="audioSectorId"></param>
        /// <returns></returns>
        public static ulong ComposeAudioSectorUId(ulong systemId, uint audioSectorId)
        {
            return (systemId * 1000) + audioSectorId;
        }

        /// <summary>
        /// Decomposes an audio sector's unique Id
        /// </summary>
        /// <param name="audioSectorUId"></param>
        /// <returns>(systemId, audioSectorId)</returns>
        public static (ulong systemId, uint sectorOrGroup) DecomposeAudioSectorUId(ulong audioSectorUId)
        {
            return ((uint)(audioSectorUId / 1000), (uint)(audioSectorUId % 1000));
        }

        /// <summary>
        /// Composes an audio group's unique ID
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="audioGroupId"></param>
        /// <returns></returns>
        public static ulong ComposeAudioGroupUId(ulong systemId, uint panelId, uint audioGroupId)
        {
            return (systemId * 1000000) + (panelId * 1000ul) + audioGroupId;
        }

        /// <summary>
        /// Decomposes an audio group's unique Id
        /// </summary>
        /// <param name="audioGroupUId"></param>
        /// <returns>(systemId, panelId, audioGroupId)</returns>
        public static (ulong systemId, uint panelId, uint sectorOrGroup) DecomposeAudioGroupUId(ulong audioGroupUId)
        {
            return ((uint)(audioGroupUId / 1000000), (uint)((audioGroupUId % 1000000) / 1000), (uint)(audioGroupUId % 1000));
        }

        /// <summary>
        /// Composes an audio timer's unique ID
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="audioTimerId"></param>
        /// <returns></returns>
        public static ulong ComposeAudioTimerUId(ulong systemId, uint panelId, uint audioTimerId)
        {
            return (systemId * 100000) + (panelId * 100ul) + audioTimerId;
        }

        /// <summary>
        /// Decomposes an audio timer's unique Id
        /// </summary>
        /// <param name="audioTimerUId"></param>
        /// <returns></returns>
        public static (ulong systemId, uint panelId, uint sectorOrGroup) DecomposeAudioTimerUId(ulong audioTimerUId)
        {
            return ((uint)(audioTimerUId / 100000), (uint)((audioTimerUId % 100000) / 100), (uint)(audioTimerUId % 100));
        }

        /// <summary>
        /// Composes an audio amp Id
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="audioAmpId"></param>
        /// <returns></returns>
        public static ulong ComposeAudioAmpUId(ulong systemId, uint panelId, uint audioAmpId)
        {
            return (systemId * 1000000) + (panelId * 1000ul) + audioAmpId;
        }

        /// <summary>
        /// Decomposes an audio amp's unique Id
        /// </summary>
        /// <param name="audioAmpId"></param>
        /// <returns></returns>
        public static (ulong systemId, uint panelId, uint amp) DecomposeAudioAmpUId(ulong audioAmpId)
        {
            return ((uint)(audioAmpId / 1000000), (uint)((audioAmpId % 1000000) / 1000), (uint)(audioAmpId % 1000));
        }

        /// <summary>
        /// Composes an audio source's unique Id
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="panelId"></param>
        /// <param name="audioSourceId"></param>
        /// <returns></returns>
        public static ulong ComposeAudioSourceUId(ulong systemId, uint panelId, uint audioSourceId)
        {
            return (systemId * 100000) + (panelId * 100ul) + audioSourceId;
        }

        /// <summary>
        /// Decomposes an audio source's unique Id
        /// </summary>
        /// <param name="audioSourceUId"></param>
        /// <returns></returns>
        public static (ulong systemId, uint panelId, uint source) DecomposeAudioSourceUId(ulong audioSourceUId)
        {
            return ((uint)(audioSourceUId / 100000), (uint)((audioSourceUId % 100000) / 100), (uint)(audioSourceUId % 100));
        }

        /// <summary>
        /// Converts a linear terminal Id (L_POINT, T_POINT, LINE) to a zone Id
        /// Zone Ids are 1 based, from 1 - 10, whereas terminal Ids are 2 - 10 and 12; terminal 11 is invalid
        /// </summary>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        public static uint Micro_TerminalToZoneId(uint terminalId)
        {
            if (terminalId == 11)
                throw new ArgumentException("Invalid terminal Id (11)");
            // Terminals 2–10 map to zones 1–9 and terminal 12 maps to zone 10, skipping 11. A
            // terminal of 0 wraps the unsigned result.
            return (uint)(terminalId - (terminalId > 10 ? 2 : 1));
        }

        /// <summary>
        /// Converts a linear zone Id to a terminal Id
        /// Zone Ids are 1 based, from 1 - 10, whereas terminal Ids are 2 - 10 and 12; terminal 11 is invalid
        /// </summary>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        public static uint Micro_ZoneToTerminalId(uint zoneId)
        {
            // This is the reverse of Micro_TerminalToZoneId. Zone 10 gives terminal 12, and zone 9
            // gives terminal 10.
            return (uint)(zoneId + (zoneId > 9 ? 2 : 1));
        }

        /// <summary>
        /// Converts a micro linear terminalId to a loop/terminalId pair
        /// </summary>
        /// <param name="item"></param>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        public static (uint, uint) Micro_LinearTerminalToSlot(FireItem item, uint terminalId)
        {
            switch (item)
            {
                case FireItem.L_POINT:
                    if (terminalId <= 27)
                    {
                        if (terminalId <= 11)
                        {
                            if (terminalId <= 3)
                                return (0, terminalId + 1);
                            else
                                return (1, terminalId + 8);
                        }
                        else
                        {
                            if (terminalId <= 19)
                                return (2, terminalId + 15);
                            else
                                return (3, terminalId + 22);
                        }
                    }
                    else
                    {
                        if (terminalId <= 35)
                        {
                            return (4, terminalId + 29);
                        }
                    }

                    throw new NotImplementedException();
                case FireItem.T_POINT:
                    if (terminalId <= 21)
                    {
                        if (terminalId <= 9)
                        {
                            if (terminalId <= 3)
                                return (0, terminalId + 5);
                            else
                                return (1, terminalId + 16);
                        }
                        else
                        {
                            if (terminalId <= 15)
                                return (2, terminalId + 25);
                            else
                                return (3, terminalId + 34);
                        }
                    }
                    else
                    {
                        if (terminalId <= 27)
                        {
                            return (4, terminalId + 43);
                        }
                    }

                    throw new NotImplementedException();
                case FireItem.IFM4IO:
                    switch (terminalId)
                    {
                        case 0:
                        case 1:
                        // IFM4IO terminals 0–2 share loop 0. Each of terminals 3–6 has a loop of
                        // its own with one fixed slot.
                        case 2: return (0, terminalId + 9);
                        case 3: return (1, 26);
                        case 4: return (2, 41);
                        case 5: return (3, 56);
                        case 6: return (4, 71);
                        default: throw new NotImplementedException();
                    }
                case FireItem.IFM4R:
                    if (terminalId == 0)
                        return (0, 0);
                    else
                        throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Converts a micro slot loop/terminalId to a linear terminalId and a reset terminal (slot 0 is a master) if applicable
        /// </summary>
        /// <param name="item"></param>
        /// <param name="terminalId"></param>
        /// <returns></returns>
        public static (uint, uint) Micro_SlotToLinearWithResetTerminal(FireItem item, uint terminalId)
        {
            switch (item)
            {
                case FireItem.L_POINT:
                    if (terminalId <= 4)
                        return (0, terminalId);
                    else if (terminalId >= 12 && terminalId <= 19)
                        return (1, terminalId - 11);
                    else if (terminalId >= 27 && terminalId <= 34)
                        return (2, terminalId - 26);
                    else if (terminalId >= 42 && terminalId <= 49)
                        return (3, terminalId - 41);
                    else if (terminalId >= 57 && terminalId <= 64)
                        return (4, terminalId - 56);
                    else
                        throw new NotImplementedException();
                case FireItem.T_POINT:
                    if (terminalId >= 5 && terminalId <= 8)
                        return (0, terminalId - 4);
                    else if (terminalId >= 20 && terminalId <= 25)
                        return (1, terminalId - 19);
                    else if (terminalId >= 35 && terminalId <= 40)
                        return (2, terminalId - 34);
                    else if (terminalId >= 50 && terminalId <= 55)
                        return (3, terminalId - 49);
                    else if (terminalId >= 65 && terminalId <= 70)
                        return (4, terminalId - 64);
                    else
                        throw new NotImplementedException();
                case FireItem.IFM4IO:
                    if (terminalId >= 9 && terminalId <= 11)
                        return (0, terminalId - 8);
                    else if (terminalId == 26)
                        return (1, 1);
                    else if (terminalId == 41)
                        return (2, 1);
                    else if (terminalId == 56)
                        return (3, 1);
                    else if (terminalId == 71)
                        return (4, 1);
                    else
                        throw new NotImplementedException();
                case FireItem.IFM4R:
                    if (terminalId == 0)
                        return (0, 1);
                    else
                        throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Composes a unique ID for an FA100
        /// </summary>
        /// <param name="systemId"></param>
        /// <param name="detectorId"></param>
        /// <returns></returns>
        public static ulong ComposeFA100DetectorUId(ulong systemId, uint detectorId)
        {
            // The detector must be below 100. Example: system 5, detector 7 gives 507.
            return (systemId * 100) + detectorId;
        }

        /// <summary>
        /// Decomposes an FA100 detector's UID into its member parts
        /// </summary>
        /// <param name="systemUId"></param>
        /// <returns></returns>
        public static (ulong, uint) DecomposeFA100DetectorUId(ulong systemUId)
        {
            return ((uint)(systemUId / 100), (uint)(systemUId % 100));
        }

        /* TestReport helpers */

        internal static JArray ToNestedJArray<T>(this T[][] array)
        {
            if(array == null)
            {
                // A null input gives null, not an empty array. A null inner array reaching new
                // JArray would fail.
                return null;
            }

            var outerArray = new JArray();
            foreach(var innerArray in array)
            {
                var filteredArray = new JArray(innerArray);
                outerArray.Add(filteredArray);
            }

            return outerArray;
        }

        internal static TestReportTypes TestReportTypesFromStrings(string[] typeStrings)
        {
            if (typeStrings == null || typeStrings.Length == 0)
                return TestReportTypes.UNKNOWN;

            // The flags are OR'd together. Entries that are unknown, null or blank add UNKNOWN and
            // so change nothing. Case and surrounding spaces are ignored.
            return typeStrings.Aggregate(TestReportTypes.UNKNOWN, (current, s) => current |
                (s ?? string.Empty).Trim().ToUpperInvariant() switch
                {
                    "PV" => TestReportTypes.PV,
                    "STIPA" => TestReportTypes.STIPA,
                    "FA100" => TestReportTypes.FA100,
                    _ => TestReportTypes.UNKNOWN,
                });
        }

        internal static string[] TestReportTypesToStrings(TestReportTypes types)
        {
            if (types == TestReportTypes.UNKNOWN)
                return Array.Empty<string>();

            // This returns one string per flag that is set, in enum order. UNKNOWN on its own
            // gives an empty array.
            return (from TestReportTypes t in Enum.GetValues(typeof(TestReportTypes))
                    where t != TestReportTypes.UNKNOWN
                    where types.HasFlag(t)
                    select t switch
                    {
                        TestReportTypes.PV => "PV",
                        TestReportTypes.STIPA => "STIPA",
                        TestReportTypes.FA100 => "FA100",
                        _ => "UNKNOWN",
                    }).ToArray();
        }
    }

    public static class ExtensionMethods
    {
        public static string ToCloudUTCTimeString(this DateTime? str)
        {
            // The "O" round-trip format keeps fractional seconds and a Z suffix after the
            // conversion to UTC. An Unspecified kind is treated as local time.
            return str?.ToUniversalTime().ToString("O", CultureInfo.InvariantCulture);
        }

        public static string ToCloudUTCTimeString(this DateTime str)
        {
            return str.ToUniversalTime().ToString("O", CultureInfo.InvariantCulture);
        }

        public static DateTime? FromCloudUTCTimeString(this string str)
        {
            // RoundtripKind keeps the offset or Z, and the result is then shown in local time.
            // Null or empty gives null, and malformed text throws FormatException.
            return string.IsNullOrEmpty(str) ? (DateTime?)null : DateTime.Parse(str, null, DateTimeStyles.RoundtripKind).ToLocalTime();
        }

        public static int ToCloudBool(this bool val)
        {
            return val ? 1 : 0;
        }

        public static int? ToCloudBool(this bool? val)
        {
            return val?.ToCloudBool();
        }

        public static bool ToActualBool(this int val)
        {
            // Only 1 counts as true. Any other value, 2 included, is false.
            return val == 1;
        }

        public static bool? ToActualBool(this int? val)
        {
            return val?.ToActualBool();
        }

        public static (string, string) ToStringTuple(this ReportType type)
        {
            return type switch
            {
                ReportType.FA100_CUSTOM => ("FA100", "CUSTOM"),
                ReportType.FA100_COMMISSIONING => ("FA100", "COMMISSIONING"),
                ReportType.FA100_MAINTENANCE => ("FA100", "MAINTENANCE"),
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null),
            };
        }

        public static ReportType ToReportType(this (string, string) type)
        {
            // The match is exact and case-sensitive. Any pair not listed throws.
            if (type.Item1 == "FA100")
            {
                switch (type.Item2)
                {
                    case "CUSTOM": return ReportType.FA100_CUSTOM;
                    case "COMMISSIONING": return ReportType.FA100_COMMISSIONING;
                    case "MAINTENANCE": return ReportType.FA100_MAINTENANCE;
                }
            }

            throw new ArgumentOutOfRangeException(nameof(type), type, null);
        }

        public static Stream Base64ToStream(this string base64)
        {
            // Null or empty gives an empty stream. Invalid base64 throws FormatException.
            return new MemoryStream(string.IsNullOrEmpty(base64) ? Array.Empty<byte>() : Convert.FromBase64String(base64));
        }

        public static string StreamToBase64(this Stream stream)
        {
            if (stream == null)
                return string.Empty;

            using MemoryStream ms = new();
            // Copying starts at the stream's current position, not at its start, and the stream is
            // not disposed here.
            stream.CopyTo(ms);
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
