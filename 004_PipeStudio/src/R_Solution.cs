/*
 * Defines R_Solution, which holds a project's identity, contact fields, date, sensors and design,
 * and R_Floor, which holds a floor's label, unit value, pipe trees and imported drawing layers.
 * R_Floor keeps a layer list and a layer-to-visibility map in step. Every method here that
 * replaces the map builds it with OrdinalIgnoreCase keys, so layer names differing only in case
 * share one entry. Both GET_Dictionary methods flatten an object into named values for storage.
 * R_Floor's version writes the trees as JSON with type names and the visibility map as a JSON
 * string. Node and tree lookups walk r_Tree in order and stop at the first match.
 */
using System;
using System.Collections.Generic;

using devDept.Eyeshot.Entities;

using NLog;
using System.Xml.Serialization;
using static PipeStudio.PipeEnum;
using System.Linq;
using System.CodeDom;
using System.Globalization;
using PipeStudio.Properties;
using NodaTime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PipeStudio
{
    public class R_Solution
    {
        //campi di sistema
        public Guid i_id;

        public string i_label { get; set; }
 
        public string i_owner;
        public string i_email;
        public string i_tel;
        public string i_address;
        public string i_note;
        public DateTime i_data;
        /// <summary>
        /// No constructor here sets this field, so every instance, converted ones included, starts
        /// at "1.0"; GET_Dictionary does not write it.
        /// </summary>
        public string i_json_version = "1.0";
        public List<R_Sensor> Sensors;
        public R_Design Design;

        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A new solution gets a fresh id, a translated default label, the current local time and
        /// empty sensor and design objects.
        /// </summary>
        public R_Solution()
        {
            i_id = Guid.NewGuid();
            i_label = PipeFunction.GET_String("_Nuova_Soluzione");
            i_data = DateTime.Now;
            Sensors = new List<R_Sensor>();
            Design = new R_Design();
        }

        /// <summary>
        /// Only id, Sensors and Design are set; i_label and the contact fields stay null and i_data
        /// stays DateTime.MinValue.
        /// </summary>
        public R_Solution(Guid id)
        {
            i_id = id;
            Sensors = new List<R_Sensor>();
            Design = new R_Design();
        }

        /// <summary>
        /// Copies the scalar fields from the old-format solution and stores the given list and
        /// design references as they are, not copies.
        /// </summary>
        public R_Solution(R_SolutionOLD solution, List<R_Sensor> sensors, R_Design design)
        {
            i_id = solution.i_id;
            i_label = solution.i_label;
            i_owner = solution.i_owner;
            i_email = solution.i_email;
            i_tel = solution.i_tel;
            i_address = solution.i_address;
            i_note = solution.i_note;
            i_data = solution.i_data;
            Sensors = sensors;
            Design = design;
        }

        /// <summary>
        /// Covers id, label, date and the contact fields only; Sensors, Design and i_json_version
        /// are not included.
        /// </summary>
        public Dictionary<String, object> GET_Dictionary()
        {
            Dictionary<String, object> dict = new Dictionary<string, object>();
            try
            {
                dict.Add("id", this.i_id);
         
                dict.Add("label", this.i_label);
                dict.Add("data", this.i_data);

                dict.Add("owner", this.i_owner);
                dict.Add("email", this.i_email);
                dict.Add("tel", this.i_tel);
                dict.Add("address", this.i_address);
                dict.Add("note", this.i_note);

            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return dict;
        }
    }

    public class R_Floor
    {
        //campi di sistema
        public Guid i_id;
        public string i_label;
        public string i_info;

        //solo per compatibilità col vecchio sistema        
        public string i_dwg;
        /// <summary>
        /// JsonIgnore keeps these two lists out of Json.NET output, so JSON carries the visibility
        /// map but not the layer list.
        /// </summary>
        [JsonIgnore]
		public List<Entity> i_2d_layer;//layer di testo
        [JsonIgnore]
		public List<string> i_imported_layers;
        /// <summary>
        /// Maps layer name to visibility; a layer with no entry counts as visible in
        /// IS_ImportedLayerVisible.
        /// </summary>
        public Dictionary<string, bool> i_imported_layer_visibility;
        /// <summary>
        /// Initialised to 1 for a new floor.
        /// </summary>
        public double i_udm;

        //strutture collegate
        public List<T_PipeTree> r_Tree;

        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public R_Floor()
        {
            i_id = Guid.NewGuid();
            i_label = PipeFunction.GET_String("_Nuovo_Piano");
            i_info = PipeFunction.GET_String("_descrizione");
            i_dwg = "";
            i_udm = 1;
            i_2d_layer = new List<Entity>(); //nuove varibili per importazione tubazioni
            i_imported_layers = new List<string>();
            i_imported_layer_visibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            r_Tree = new List<T_PipeTree>();//tramite e attraverso questa connetto tutti i node di questo piano in un solo albero
        }

        /// <summary>
        /// Runs after deserialization so a map read back with a different comparer, or as null, is
        /// rebuilt case-insensitively.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            NORMALIZE_ImportedLayerVisibility();
        }

        /// <summary>
        /// A null map becomes an empty case-insensitive one. Otherwise entries whose keys match
        /// ignoring case are merged.
        /// </summary>
        private void NORMALIZE_ImportedLayerVisibility()
        {
            if (i_imported_layer_visibility == null)
            {
                i_imported_layer_visibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                return;
            }

            // Each case-insensitive group keeps the key of its first entry and the value of its
            // last in enumeration order. For example, {"Wall": true, "WALL": false} becomes
            // {"Wall": false}.
            i_imported_layer_visibility = i_imported_layer_visibility
                .Where(entry => entry.Key != null)
                .GroupBy(entry => entry.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.Last().Value, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces the layer list and rebuilds the map so it holds exactly those layers. Layers
        /// that drop out lose their entries.
        /// </summary>
        public void SET_ImportedLayers(IEnumerable<string> layers)
        {
            try
            {
                // A null input gives an empty list and null names become "". Distinct keeps the
                // first spelling of names that differ only in case. Sorting uses the display name
                // in current culture, ignoring case.
                List<string> normalizedLayers = (layers ?? Enumerable.Empty<string>())
                    .Select(layer => layer ?? string.Empty)
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .OrderBy(layer => PipeStatic.GetImportedLayerDisplayName(layer), StringComparer.CurrentCultureIgnoreCase)
                    .ToList();

                Dictionary<string, bool> normalizedVisibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                foreach (string layer in normalizedLayers)
                {
                    bool visible = true;
                    // A layer keeps its previous visibility, matched ignoring case, and is visible
                    // by default. For example, an old map {"A": false} and new layers ["a", "B"]
                    // give {"a": false, "B": true}.
                    if (i_imported_layer_visibility != null && i_imported_layer_visibility.TryGetValue(layer, out bool currentVisibility))
                        visible = currentVisibility;

                    normalizedVisibility[layer] = visible;
                }

                // Both fields are assigned only after all steps succeed, so an exception leaves
                // the old list and map untouched.
                i_imported_layers = normalizedLayers;
                i_imported_layer_visibility = normalizedVisibility;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void CLEAR_ImportedLayers()
        {
            i_imported_layers = new List<string>();
            i_imported_layer_visibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        }

        public bool HAS_ImportedLayers()
        {
            return i_imported_layers != null && i_imported_layers.Count > 0;
        }

        /// <summary>
        /// A null name is looked up as "". A null map or a name with no entry both return true.
        /// </summary>
        public bool IS_ImportedLayerVisible(string layerName)
        {
            string normalizedLayer = layerName ?? string.Empty;
            if (i_imported_layer_visibility == null)
                return true;

            if (!i_imported_layer_visibility.TryGetValue(normalizedLayer, out bool visible))
                return true;

            return visible;
        }

        /// <summary>
        /// Rebuilds the map for the current layer list only; entries in visibilityMap for layers
        /// not in the list are ignored.
        /// </summary>
        public void SET_ImportedLayerVisibility(IDictionary<string, bool> visibilityMap)
        {
            try
            {
                if (i_imported_layers == null)
                    i_imported_layers = new List<string>();

                Dictionary<string, bool> normalizedVisibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                foreach (string layer in i_imported_layers)
                {
                    bool visible = true;

                    // The requested value wins, then the existing value, then true. The lookup in
                    // visibilityMap uses that map's own comparer, so an ordinal map with a
                    // different spelling falls through to the existing value.
                    if (visibilityMap != null && visibilityMap.TryGetValue(layer, out bool requestedVisibility))
                        visible = requestedVisibility;
                    else if (i_imported_layer_visibility != null && i_imported_layer_visibility.TryGetValue(layer, out bool currentVisibility))
                        visible = currentVisibility;

                    normalizedVisibility[layer] = visible;
                }

                i_imported_layer_visibility = normalizedVisibility;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Normalizes the stored map in place before writing it, so the call also changes the
        /// field.
        /// </summary>
        public string GET_ImportedLayerVisibilitySerialized()
        {
            try
            {
                NORMALIZE_ImportedLayerVisibility();
                // An empty map gives "" rather than "{}", which
                // SET_ImportedLayerVisibilitySerialized reads back as an empty map.
                if (i_imported_layer_visibility == null || i_imported_layer_visibility.Count == 0)
                    return string.Empty;

                return JsonConvert.SerializeObject(i_imported_layer_visibility, new JsonSerializerSettings
                {
                    Culture = CultureInfo.InvariantCulture,
                    MaxDepth = 2048
                });
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Blank input, JSON null and invalid JSON all leave an empty case-insensitive map; the
        /// last one only after logging.
        /// </summary>
        public void SET_ImportedLayerVisibilitySerialized(string serializedVisibility)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(serializedVisibility))
                {
                    i_imported_layer_visibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
                    return;
                }

                // Json.NET builds an ordinal dictionary, so the normalize call that follows
                // restores case-insensitive keys and merges keys that differ only in case.
                i_imported_layer_visibility = JsonConvert.DeserializeObject<Dictionary<string, bool>>(
                    serializedVisibility,
                    new JsonSerializerSettings { Culture = CultureInfo.InvariantCulture, MaxDepth = 2048 });
                NORMALIZE_ImportedLayerVisibility();
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
                i_imported_layer_visibility = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Asks each tree in order, passing ex through unchanged, and returns the first node found;
        /// a null r_Tree is logged and gives null.
        /// </summary>
        public T_PipeNode GET_Node_By_GUID(Guid GUID, bool ex = true)
        {
            try
            {
                foreach (T_PipeTree tree in r_Tree)
                {
                    T_PipeNode node = tree.GET_Node_By_GUID(GUID, ex);
                    if (node != null)
                        return node;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Returns the first tree whose own lookup finds the node, using the same search as
        /// GET_Node_By_GUID.
        /// </summary>
        public T_PipeTree GET_Tree_By_GUID(Guid GUID, bool ex = true)
        {
            try
            {
                foreach (T_PipeTree tree in r_Tree)
                {
                    if (tree.GET_Node_By_GUID(GUID, ex) != null)
                        return tree;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Replaces the first tree holding the node, searched with ex set to true, by newTree; when
        /// no tree holds it, newTree is appended. Either way r_Tree gains at most one element.
        /// </summary>
        public void SET_Tree_By_GUID(Guid nodeGuid, T_PipeTree newTree)
        {
            try
            {
                for (int i = 0; i < r_Tree.Count; i++)
                {
                    if (r_Tree[i].GET_Node_By_GUID(nodeGuid, true) != null)
                    {
                        r_Tree[i] = newTree;
                        return;
                    }
                }
                r_Tree.Add(newTree);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Flattens the floor for storage, using id as the "solution" value; the imported layer
        /// list itself is not included.
        /// </summary>
        internal Dictionary<String, object> GET_Dictionary(Guid id)
        {
            Dictionary<String, object> dict = new Dictionary<string, object>();
            try
            {
                // TypeNameHandling.Auto writes type names where an object's runtime type differs
                // from its declared type, so the trees can be read back with their subtypes.
                var serializeSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    Culture = CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                };
                // Serialization runs before any Add, so if it throws the returned dictionary is
                // empty.
                string tree = JsonConvert.SerializeObject(this.r_Tree, serializeSettings);

                dict.Add("id", this.i_id);
             
                dict.Add("label", this.i_label);
                dict.Add("info", this.i_info);
                //solo per compatibilità col vecchio sistema
                dict.Add("dwg", this.i_dwg);
                dict.Add("udm", this.i_udm);
                
                dict.Add("struct", tree);
                
                dict.Add("solution", id);
                // Stored as a JSON string, or "" when the map is empty.
                dict.Add("imported_layer_visibility", GET_ImportedLayerVisibilitySerialized());
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return dict;
        }

     

    }
}
