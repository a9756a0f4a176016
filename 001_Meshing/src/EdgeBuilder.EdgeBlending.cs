/*
 * Records each element's edges into a map and then fills the newly created edge columns of a dense
 * mesh with points placed between each edge's two end nodes. Member calls whose names come from
 * ResourceStrings are made through dynamic call sites, which are built on first use and cached.
 * CopyColumnEdges fills the edge map that BlendEdgeValues later walks. For each new edge it copies
 * the first node's column into each target column and then calls the blend member on it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using devDept.Meshing;
internal static partial class EdgeBuilder {
/// <summary>
/// Call sites shared across threads, keyed by resource name id, so each named member is bound once.
/// </summary>
private static readonly Dictionary<int, CallSite<Func<CallSite, object, object>>> memberSites = new Dictionary<int, CallSite<Func<CallSite, object, object>>>();
/// <summary>
/// Holds one static blend site per element type T, because the site's delegate signature depends on
/// T.
/// </summary>
private static class BlendSite<T> where T : new() {
       internal static CallSite<Action<CallSite, Type, object, int, devDept.Meshing.vector_fixed<T>, uint, devDept.Meshing.dense2D<T>, uint>> Site;
}
private static dynamic InvokeByName(object target, int nameId) {
       CallSite<Func<CallSite, object, object>> site;
       lock(memberSites){
        if(!memberSites.TryGetValue(nameId, out site)){
         // A missing entry is created and stored while the lock is held, so concurrent callers
         // with the same id reuse a single site.
         site=CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, ResourceStrings.GetString(nameId), null, typeof(EdgeBuilder), new[]{CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)}));
         memberSites.Add(nameId, site);
        }
       }
       // The cached site is invoked outside the lock.
       return site.Target(site, target);
}
private static void InvokeBlend<T>(object weight, devDept.Meshing.vector_fixed<T> diff, uint target, devDept.Meshing.dense2D<T> mesh, uint size)
            where T : new() {
       if(BlendSite<T>.Site==null){
        BlendSite<T>.Site=CallSite<Action<CallSite, Type, object, int, devDept.Meshing.vector_fixed<T>, uint, devDept.Meshing.dense2D<T>, uint>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, ResourceStrings.GetString(1920779440), null, typeof(EdgeBuilder), new[]{
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType|CSharpArgumentInfoFlags.IsStaticType, null),
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType|CSharpArgumentInfoFlags.Constant, null),
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
         CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
       }
       // Passing typeof(DynamicCallSiteCaches) with IsStaticType binds the call as a static member
       // of that class. The literal 0 is bound as a constant int.
       BlendSite<T>.Site.Target(BlendSite<T>.Site, typeof(DynamicCallSiteCaches), weight, 0, diff, target, mesh, size);
}
public static void CopyColumnEdges<V>(devDept.Meshing.dense2D<V> mesh, uint stride, object edgeMap, object element)
            where V : new() {
       uint edge;Container<V> edgeKey;
       uint column,col,edgeCount,edgeOffset;dynamic value;
       uint columnCount=mesh.cols();
       column=0;
       edgeKey=new Container<V>();
       edgeCount=0;edgeOffset=0;value=0;
       // If the element type matches neither branch, edgeCount stays 0 and the loops record no
       // edges.
       if(InvokeByName(element,1920779396)==typeof(Container<V>)){edgeCount=Convert.ToUInt32(Container<V>.NodeCounts.Edges);edgeOffset=Convert.ToUInt32(Container<V>.NodeCounts.Vertices);}else if(InvokeByName(element,1920779409)==typeof(TriangleRecord<V>)){edgeCount=Convert.ToUInt32(TriangleRecord<V>.NodeCounts.Edges);edgeOffset=Convert.ToUInt32(TriangleRecord<V>.NodeCounts.Vertices);}
       for(col=0;col<columnCount;col++){
        // data_col gives the column's start offset, which is used as the base for its entries.
        column=mesh.data_col(col);
        for(edge=0;edge<edgeCount;edge++){
         if(InvokeByName(element,1920779422)==typeof(Container<V>)){edgeKey=new Container<V>();Container<V>.copy_edge_nodes(edge,column,mesh,0,edgeKey.nodes());}else{if(InvokeByName(element,1920779435)==typeof(TriangleRecord<V>)){edgeKey=new Container<V>();TriangleRecord<V>.copy_edge_nodes(edge,column,mesh,0,edgeKey.nodes());}}
         // The edge's node id is read at the column start plus edgeOffset plus edge times stride.
         // It is stored in edgeMap, indexed by the element and the edge's node key.
         value=mesh.getAt(column+edgeOffset+edge*stride);uint nodeId=value;((dynamic)edgeMap)[(dynamic)element,edgeKey]=nodeId;
        }
       }
}
public static void BlendEdgeValues<T,V>(devDept.Meshing.dense2D<T> mesh, uint segments, uint firstNew, Dictionary<Container<V>, uint> edges, MeshContext<T> context)
            where T : new()
            where V : new() {
       uint target; uint dim=context.Dimension;
       uint first,second,step;
       Container<V> edgeKey=new Container<V>();
       uint edgeColumn,firstStart;
       first=0;second=0;edgeColumn=0;firstStart=0;target=0;
       devDept.Meshing.vector_fixed<T> diff=new devDept.Meshing.vector_fixed<T>(dim);
       CellWeight firstWeight=new CellWeight();
       CellWeight secondWeight=new CellWeight();
       double t;foreach(KeyValuePair<Container<V>,uint> entry in edges){edgeKey=entry.Key;edgeColumn=entry.Value;
        // Only edges whose column is at or after firstNew are filled, which leaves existing
        // columns unchanged.
        if(edgeColumn>=firstNew){
         first=(dynamic)edgeKey.node(0);
         second=(dynamic)edgeKey.node(1);
         firstStart=mesh.data_col(first);uint secondStart=mesh.data_col(second);
         target=mesh.data_col(edgeColumn);
         DynamicCallSiteCaches.copy_diff_n<T>(secondStart,mesh,firstStart,mesh,0,diff,dim);
         step=0;
         while(step<segments){
          // The parameter spreads the points evenly along the edge. With segments=3 it takes 0.25,
          // 0.5 and 0.75, so the end nodes themselves are never produced.
          t=(step+1d)/(segments+1d);
          // t is adjusted only when context holds valid weights for both end nodes.
          if(context.size()>first&&context.size()>second){context.get_val(first,firstWeight);context.get_val(second,secondWeight);if(firstWeight.is_valid()&&secondWeight.is_valid()){t=BilinearMath.AdjustParameter<T>(diff,t,firstWeight,secondWeight);}}
          // The target starts as a copy of the first node, and the blend then applies diff scaled
          // by weight. The double is boxed so the member binds at runtime.
          object weight=t;DynamicCallSiteCaches.copy_n<T>(firstStart,mesh,target,mesh,dim);InvokeBlend<T>(weight,diff,target,mesh,dim);
          // Each later segment goes into the next column, mesh.ld() further on.
          step++;target+=mesh.ld();
         }
        }
       }
}
}
