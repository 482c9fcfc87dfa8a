using System.Collections.Generic;

namespace MELRAVO.Game.Utils
{
    /// <summary>
    /// Instances reused by index: GetInst(i) hands out the i-th instance, made the first time it is
    /// asked for, so a frame can fill entries 0..n without allocating again.
    /// </summary>
    public class InstListPool<T> where T : IInst, new()
    {
        private readonly List<T> _insts;

        public InstListPool(int size)
        {
            _insts = new List<T>(size);
            for (int i = 0; i < size; ++i)
            {
                _insts.Add(new T());
            }
        }

        public T GetInst(int index)
        {
            while (_insts.Count <= index)
            {
                _insts.Add(new T());
            }
            T inst = _insts[index];
            inst.OnBeforeBeingUsed();
            _insts[index] = inst;
            return inst;
        }
    }
}
