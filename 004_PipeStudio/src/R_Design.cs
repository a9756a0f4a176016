/*
 * Keeps the project's floors in a fixed-size slot array and routes lookups, tree replacement and
 * visibility changes to their trees. Searches walk the slots in order, skip empty ones and return
 * the first floor's hit. Floors are added into the first empty slot, deleted by shifting later
 * slots down, or swapped between two slots. SET_Tree_Visibility reads the current floor index and
 * current tree from the RAM_Designer singleton and sets i_is_visible on nodes of that floor's
 * trees. Errors are caught and logged, so failing lookups return null or -1 rather than throwing.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using static PipeStudio.ucDesigner;

namespace PipeStudio
{
    public class R_Design
    {
        /// <summary>
        /// Length is PipeStatic.MAX_NUM_FLOOR, and null marks an empty slot; the constructor fills
        /// only slot 0.
        /// </summary>
        public R_Floor[] r_Floor;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        // Constructor
        public R_Design()
        {
            r_Floor = new R_Floor[PipeStatic.MAX_NUM_FLOOR];
            r_Floor[0] = new R_Floor();
        }

        /// <summary>
        /// Навиагция в дереве по идентификатору.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        public T_PipeNode GET_Node_By_ID(Guid id, bool ex)
        {
            T_PipeNode node = null;
            try
            {
                // Floors are searched in slot order and the first non-null result wins; ex is
                // handed to each floor's search unchanged.
                foreach (R_Floor floor in r_Floor)
                {
                    if (floor == null) continue;
                    node = floor.GET_Node_By_GUID(id, ex);
                    if (node != null)
                        return node;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return node;
        }

        /// <summary>
        /// Sets i_is_visible on nodes of the current floor's trees according to three inputs. With
        /// no node, all shows everything, all hidden hides every tree except the current one, and
        /// neither hides only the current tree. With a node, all shows everything, or hides
        /// everything outside its branch. Otherwise only its branch in the current tree is hidden.
        /// Any call with all false and visible true changes nothing.
        /// </summary>
        public void SET_Tree_Visibility(bool all, bool visible, T_PipeNode from = null)
        {
            try
            {
                // An empty slot at the current floor index makes this access throw; the error is
                // logged and no visibility changes.
                List<T_PipeTree> r_Tree = r_Floor[RAM_Designer.Instance.floor_index].r_Tree;
                T_PipeTree curr = RAM_Designer.Instance.current_tree;
                // Для всех линий и всех повторителей
                foreach (T_PipeTree tree in r_Tree)
                {
                    bool is_curr = tree == curr;
                    // Показываем все линии.
                    if (from == null && all && visible)
                    {
                        foreach (var node in tree.GET_Node_Preorder_List(from))
                        {
                            node.i_is_visible = true;
                        }
                    }
                    // Скрываем все линии кроме активной. 
                    else if (from == null && all && !visible)
                    {
                        if (!is_curr)
                        {
                            foreach (var node in tree.GET_Node_Preorder_List(from))
                            {
                                node.i_is_visible = false;
                            }
                        }
                    }
                    // Скрываем только активную линию.
                    else if (from == null && !all && !visible && is_curr)
                    {
                        foreach (var node in tree.GET_Node_Preorder_List(from))
                        {
                            node.i_is_visible = false;
                        }
                    }
                    // Показываем все подключенные от элемента по линиям
                    else if (from != null && all && visible)
                    {
                        // The given node only selects this case; every node of every tree is
                        // shown, as in the first case.
                        foreach (var node in tree.GET_Node_Preorder_List(null))
                        {
                            node.i_is_visible = true;
                        }
                    }
                    // Скрываем все линии и все другие не подключенные от элемента, при этом не скрывая его.
                    else if (from != null && all && !visible)
                    {
                        if (!tree.GET_Contains_Node(from.ID))
                        {
                            foreach (var node in tree.GET_Node_Preorder_List(null))
                            {
                                node.i_is_visible = false;
                            }

                        }
                        else
                        {
                            // The branch root is the last entry of the node's parent list that is
                            // not an N_SENSOR_FA100 sensor, or the node itself when every parent
                            // is such a sensor.
                            T_PipeNode root = from;
                            if (tree.GET_Parent_List(from).Any(x => x.TYPE != PipeEnum.NodeType.N_SENSOR_FA100))
                            {
                                root = tree.GET_Parent_List(from).Last(x => x.TYPE != PipeEnum.NodeType.N_SENSOR_FA100);
                            }
                            
                            foreach (var node in tree.GET_Node_Preorder_List(null))
                            {
                                // Nodes outside the root's preorder list are hidden, except
                                // N_SENSOR_FA100 sensors, which keep their current visibility.
                                if (!tree.GET_Node_Preorder_List(root).Contains(node))
                                    if(node.TYPE != PipeEnum.NodeType.N_SENSOR_FA100)
                                        node.i_is_visible = false;
                            }
                        }
                    }
                    else if (from != null && !all && !visible && is_curr)
                    {
                        // Скрываем только выделенные подклюенные
                        if (tree.GET_Parent_List(from).Any(x => x.TYPE != PipeEnum.NodeType.N_SENSOR_FA100))
                        {
                            // Hides the subtree under the same ancestor chosen above, or the
                            // node's own subtree when no non-sensor parent exists.
                            foreach (var node in 
                                tree.GET_Node_Preorder_List(
                                    tree.GET_Parent_List(from)
                                    .Last(x => x.TYPE != PipeEnum.NodeType.N_SENSOR_FA100)))
                            {
                                node.i_is_visible = false;
                            }
                        }
                        else
                        {
                            foreach (var node in tree.GET_Node_Preorder_List(from))
                            {
                                node.i_is_visible = false;
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Навигация в дереве по идентификатору.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ex"></param>
        /// <returns></returns>
        public T_PipeTree GET_Tree_By_ID(Guid id, bool ex = true)
        {
            T_PipeTree tree = null;
            try
            {
                // Guid.Empty returns null at once without searching any floor.
                if (id == Guid.Empty) return null;
                foreach (R_Floor floor in r_Floor)
                {
                    if (floor == null) continue;
                    tree = floor.GET_Tree_By_GUID(id, ex);
                    if (tree != null)
                        return tree;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return tree;
        }

        /// <summary>
        /// Свопинг дерева.
        /// </summary>
        /// <param name="nodeGuid"></param>
        /// <param name="newTree"></param>
        public void SET_Tree_By_ID(Guid nodeGuid, T_PipeTree newTree)
        {
            try
            {
                // Every non-null floor is given the replacement, not just the first one holding
                // the id.
                foreach (R_Floor floor in r_Floor)
                {
                    if (floor == null) continue;
                    floor.SET_Tree_By_GUID(nodeGuid, newTree);
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }
        /// <summary>
        /// Returns the slot index of the first floor whose trees hold the id, or -1. Null slots are
        /// skipped.
        /// </summary>
        public int GET_Floor_Index_By_ID(Guid id)
        {
            try
            {
                int index = -1;
                if (id == Guid.Empty) return -1;
                foreach (R_Floor floor in r_Floor)
                {
                    // The counter advances before the null check so it stays equal to the slot
                    // position even past empty slots.
                    index++;
                    if (floor == null) continue;
                    if (floor.GET_Tree_By_GUID(id, false) != null)
                        return index;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return -1;
        }

        /// <summary>
        /// Returns the first empty slot, or -1 when all MAX_NUM_FLOOR slots are occupied.
        /// </summary>
        public int GET_Free_Floor_Index()
        {
            try
            {
                for(int i = 0; i < PipeStatic.MAX_NUM_FLOOR; i++)
                {
                    if (r_Floor[i] == null)
                        return i;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return -1;
        }

        /// <summary>
        /// Removes at most one accessory of the given type from each tree and returns the counter.
        /// </summary>
        public int DELETE_AccessoryByCode(PipeEnum.NodeType type)
        {
            int deleted = 0;
            try
            {
                foreach (R_Floor floor in r_Floor)
                {
                    // The walk stops and returns at the first empty floor slot or null tree entry,
                    // so later slots are not visited.
                    if (floor == null) return deleted;
                    foreach (T_PipeTree tree in floor.r_Tree)
                    {
                        if (tree == null) return deleted;
                        {
                            var acc = tree.accessoryList;
                            // List.Find returns the first accessory of that type, so only one is
                            // removed per tree.
                            acc.Remove(acc.Find(x => x.type == type));
                            deleted++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return deleted;
        }

        /// <summary>
        /// Entries after index_plan move down one slot and the last slot is cleared. An index
        /// outside 0..MAX_NUM_FLOOR-1 changes nothing.
        /// </summary>
        public void SET_Delete_Floor(int index_plan)
        {
            try
            {
                // With slots [A, B, C, null] and index_plan 1, C moves to slot 1 and the last slot
                // is cleared, giving [A, C, null, null].
                for (int i = 0; i < PipeStatic.MAX_NUM_FLOOR; i++)
                {
                    if(i == index_plan)
                    {
                        for(int j = i; j < PipeStatic.MAX_NUM_FLOOR - 1; j++)
                        {
                            r_Floor[j] = r_Floor[j + 1];
                        }
                        r_Floor[PipeStatic.MAX_NUM_FLOOR - 1] = null;
                        break;
                    }
                }
                
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void SET_Switch_Floor(int index_from, int index_to)
        {
            try
            {
                // Both slots are read before either is written, so an out-of-range index throws
                // before the array changes; swapping with an empty slot is allowed.
                R_Floor floor_from = r_Floor[index_from];
                R_Floor floor_to = r_Floor[index_to];
                r_Floor[index_to] = floor_from;
                r_Floor[index_from] = floor_to;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void SET_New_Floor()
        {
            try
            {
                R_Floor floor = new R_Floor();
                // When every slot is full the index is -1, the assignment throws, the error is
                // logged and no floor is added.
                r_Floor[GET_Free_Floor_Index()] = floor;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }
    }
}
