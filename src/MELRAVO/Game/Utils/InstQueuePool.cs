using System.Collections.Generic;

namespace MELRAVO.Game.Utils
{
    /// <summary>
    /// Instances taken and given back: TakeInst reuses a given-back instance or makes one, and each
    /// instance hears when it is handed out and when it comes back.
    /// </summary>
    public class InstQueuePool<T> where T : IInst, new()
    {
        private readonly Queue<T> _free = new Queue<T>();

        public InstQueuePool() : this(0)
        {
        }

        public InstQueuePool(int size)
        {
            for (int i = 0; i < size; ++i)
            {
                _free.Enqueue(new T());
            }
        }

        public T TakeInst()
        {
            T inst = _free.Count > 0 ? _free.Dequeue() : new T();
            inst.OnBeforeBeingUsed();
            return inst;
        }

        public void GiveBackInst(T inst)
        {
            inst.OnAfterBeingUsed();
            _free.Enqueue(inst);
        }
    }
}
