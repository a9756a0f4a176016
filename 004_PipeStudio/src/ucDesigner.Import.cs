/*
 * Finishes an asynchronous file import into `model1`. It makes sure the designer layers exist,
 * adds either an Autodesk drawing or PDF pages to the scene, and then scales the imported map
 * entities by the current floor's unit factor. The layer list view is rebound to the model after
 * the new layers are added, and entities are regenerated at the end.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public partial class ucDesigner
    {
        void model1_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            try
            {
                if (e.WorkUnit is ReadFileAsync)
                {
                    Layer pl = new Layer(PipeStatic.LAYER_SENSOR, Color.CornflowerBlue);
                    // `TryAdd` is used so that layers already present under these names are kept.
                    // The map layer is locked so imported geometry cannot be picked or edited.
                    model1.Layers.TryAdd(pl);

                    pl = new Layer(PipeStatic.LAYER_STRUCT, Color.CornflowerBlue);
                    model1.Layers.TryAdd(pl);

                    pl = new Layer(PipeStatic.LAYER_HOLE, Color.CornflowerBlue);
                    model1.Layers.TryAdd(pl);

                    pl = new Layer(PipeStatic.LAYER_ZONE, Color.CornflowerBlue);
                    model1.Layers.TryAdd(pl);

                    pl = new Layer(PipeStatic.LAYER_2D_EDITOR, Color.CornflowerBlue);
                    model1.Layers.TryAdd(pl);

                    Layer l = new Layer(PipeStatic.LAYER_MAP, Color.CornflowerBlue);
                    l.Locked = true;
                    model1.Layers.TryAdd(l);

                    // Only layers visible in the Autodesk file are loaded, and they are then
                    // registered as imported layers of the floor.
                    if (e.WorkUnit is ReadAutodesk readAutodesk)
                    {
                        ReadAutodesk readFile = readAutodesk;
                        List<string> layers = new List<string>();
                        foreach (Layer item in readFile.Layers)
                        {
                            if (item.Visible)
                                layers.Add(item.Name);
                        }

                        readFile.LayersToLoad = layers;
                        readFile.AddToScene(model1);
                        RegisterImportedAutodeskLayers(readFile);
                    }
                    else
                    {
                        // Any other `ReadFileAsync` is treated as a PDF read. The floor's
                        // imported-layer list is cleared, and every page entity is moved onto the
                        // map layer.
                        ReadPDF readFile = (ReadPDF)e.WorkUnit;
                        R_Floor currentFloor = GetCurrentFloor();
                        if (currentFloor != null)
                            currentFloor.CLEAR_ImportedLayers();

                        readFile.AddToScene(model1);

                        foreach (PdfPage page in readFile.Pages)
                        {
                            foreach (Entity entity in page.Entities)
                            {
                                entity.LayerName = PipeStatic.LAYER_MAP;
                            }
                        }
                    }

                    ApplyCurrentFloorImportedLayerVisibility();
                    model1.Layers[0].LineWeight = 2.0f;

                    model1.Layers.TryAdd(new Layer("Dimensions", Color.ForestGreen));

                    model1.Layers.TryAdd(new Layer("Reference geometry", Color.Red));

                    layersListView.Environment = model1;
                    layersListView.SyncLayers();

                    foreach (Entity entity in model1.Entities)
                    {
                        try
                        {

                            if (PipeStatic.IsMapLayer(entity.LayerName))
                            {
                                // A unit factor of 0 is stored as 1 first, so map entities are
                                // never scaled to zero. With the default 1 they keep their size.
                                // Failures are caught per entity, so one failure does not stop the
                                // rest.
                                if (_RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_udm == 0)
                                {
                                    _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_udm = 1;
                                }

                                entity.Scale(_RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_udm);
                                entity.MaterialName = "";
                            }

                        }
                        catch (Exception E) { logger.Error(E.Message); continue; }


                    }


                    // Regenerates entities so the scaling and material changes above show up.
                    model1.Entities.Regen();
                }
            }
            catch (Exception E)
            {
                logger.Error(E.Message);
            }
        }
       
    }
}
