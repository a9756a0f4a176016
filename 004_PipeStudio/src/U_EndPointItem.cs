/*
 * Bundles an index and a T_PipeNode with an optional Eyeshot entity and direction; omitted
 * arguments leave entity null and direction none.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public class U_EndPointItem
    {
        public Entity entity;
        public T_PipeNode node;
        public int index;
        public Directions direction;
        public U_EndPointItem(int i, T_PipeNode n, Entity e= null, Directions d = Directions.none )
        {
            this.entity = e;
            this.index = i;
            this.node = n;
            this.direction = d;
        }

    }
}
