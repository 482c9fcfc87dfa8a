// Stand-in for UnityEngine.UI.CanvasUpdateRegistry and ICanvasElement (engine not available): the queues
// of elements whose layout or graphic is dirty, rebuilt together by Canvas each frame:
// layouts first, shallowest first, then graphics.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);
        Transform transform { get; }
        void LayoutComplete();
        void GraphicUpdateComplete();
        bool IsDestroyed();
    }

    public class CanvasUpdateRegistry
    {
        static readonly List<ICanvasElement> layoutQueue = new List<ICanvasElement>();
        static readonly List<ICanvasElement> graphicQueue = new List<ICanvasElement>();
        static bool performingLayout, performingGraphics;

        public static void RegisterCanvasElementForLayoutRebuild(ICanvasElement element)
        {
            // Unity refuses, with a logged error, a layout registration made while layouts are
            // being rebuilt; here it is queued for the next update.
            if (element != null && !layoutQueue.Contains(element)) layoutQueue.Add(element);
        }
        public static void RegisterCanvasElementForGraphicRebuild(ICanvasElement element)
        {
            if (element != null && !graphicQueue.Contains(element)) graphicQueue.Add(element);
        }
        public static void UnRegisterCanvasElementForRebuild(ICanvasElement element)
        {
            layoutQueue.Remove(element);
            graphicQueue.Remove(element);
        }

        static bool Valid(ICanvasElement e) { return e != null && !e.IsDestroyed(); }
        static int Depth(ICanvasElement e)
        {
            int n = 0;
            for (var t = e.transform != null ? e.transform.parent : null; t != null; t = t.parent) n++;
            return n;
        }
        static void Run(ICanvasElement e, Action<ICanvasElement> a)
        {
            try { a(e); } catch (Exception ex) { Debug.LogException(ex); }
        }

        internal static void PerformUpdate()
        {
            if (performingLayout || performingGraphics) return;
            performingLayout = true;
            var layouts = layoutQueue.FindAll(Valid);
            layoutQueue.Clear();
            layouts.Sort((a, b) => Depth(a).CompareTo(Depth(b)));
            for (var step = CanvasUpdate.Prelayout; step <= CanvasUpdate.PostLayout; step++)
                foreach (var e in layouts) if (Valid(e)) { var s = step; Run(e, x => x.Rebuild(s)); }
            foreach (var e in layouts) if (Valid(e)) Run(e, x => x.LayoutComplete());
            performingLayout = false;

            // Unity runs its clipping pass for masks between layout and graphic rebuilds; no such
            // pass happens here.
            performingGraphics = true;
            var graphics = graphicQueue.FindAll(Valid);
            graphicQueue.Clear();
            for (var step = CanvasUpdate.PreRender; step < CanvasUpdate.MaxUpdateValue; step++)
                foreach (var e in graphics) if (Valid(e)) { var s = step; Run(e, x => x.Rebuild(s)); }
            foreach (var e in graphics) if (Valid(e)) Run(e, x => x.GraphicUpdateComplete());
            performingGraphics = false;
        }
    }
}
