// Stand-in for the OSA grid asset (Com.TheFallenGames.OSA.*, frame8.*): the adapter makes one
// views holder per data item from the cell prefab (no virtualisation, no scrolling) and calls the
// adapter's overrides, as the asset does for the items on screen.
using System;
using System.Collections;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using UnityEngine;

namespace Com.TheFallenGames.OSA.Core
{
    public abstract class BaseParams { }

    /// <summary>What a data helper tells its adapter.</summary>
    public interface IOSA
    {
        void ResetItems(int count);
    }

    public abstract class AbstractViewsHolder
    {
        public RectTransform root;
        public int ItemIndex;
        public virtual void CollectViews() { }
    }
}

namespace Com.TheFallenGames.OSA.CustomAdapters.GridView
{
    [Serializable]
    public class GridParams : BaseParams
    {
        [Serializable]
        public class GridConfig
        {
            /// <summary>The cell copied for each item.</summary>
            public RectTransform CellPrefab;
        }
        public GridConfig Grid = new GridConfig();
        /// <summary>Where the cells go.</summary>
        public RectTransform Content;
    }

    public abstract class CellViewsHolder : AbstractViewsHolder
    {
        /// <summary>The cell's children, where CollectViews finds its parts.</summary>
        public RectTransform views;
        public override void CollectViews() { views = root; }
    }

    public class CellGroupViewsHolder<TCellVH> : AbstractViewsHolder where TCellVH : CellViewsHolder
    {
        public TCellVH[] ContainingCellViewsHolders;
    }

    public abstract class GridAdapter<TParams, TCellVH> : MonoBehaviour, IOSA
        where TParams : GridParams, new() where TCellVH : CellViewsHolder, new()
    {
        [SerializeField] protected TParams _Params = new TParams();
        private readonly List<TCellVH> holders = new List<TCellVH>();

        public TParams Parameters { get { return _Params; } }
        protected virtual void Start() { }

        /// <summary>Keeps the cells it has for the first items (as the asset recycles them), makes
        /// cells for the rest and drops the cells left over; then every cell shows its item.</summary>
        public virtual void ResetItems(int count)
        {
            while (holders.Count > count)
            {
                Destroy(holders[holders.Count - 1].root.gameObject);
                holders.RemoveAt(holders.Count - 1);
            }
            var content = (Transform)_Params.Content ?? transform;
            for (int i = holders.Count; i < count; i++)
            {
                var cell = (RectTransform)Instantiate(_Params.Grid.CellPrefab, content);
                cell.name = _Params.Grid.CellPrefab.name + i;
                cell.gameObject.SetActive(true);
                var vh = new TCellVH { root = cell, ItemIndex = i };
                vh.CollectViews();
                holders.Add(vh);
                OnCellViewsHolderCreated(vh, new CellGroupViewsHolder<TCellVH> { root = cell, ItemIndex = i, ContainingCellViewsHolders = new[] { vh } });
            }
            Refresh();
        }

        /// <summary>Starts over with the cell prefab the parameters name now.</summary>
        public virtual void Init()
        {
            int count = holders.Count;
            ResetItems(0);
            ResetItems(count);
        }

        /// <summary>Redraws every cell from its data.</summary>
        public virtual void Refresh() { foreach (var h in holders) UpdateCellViewsHolder(h); }

        protected virtual void OnCellViewsHolderCreated(TCellVH cellVH, CellGroupViewsHolder<TCellVH> cellGroup) { }
        protected abstract void UpdateCellViewsHolder(TCellVH viewsHolder);
    }
}

namespace Com.TheFallenGames.OSA.DataHelpers
{
    /// <summary>A list that tells its adapter when it changes.</summary>
    public class SimpleDataHelper<T> : IEnumerable<T>
    {
        private readonly IOSA adapter;
        public List<T> List { get; } = new List<T>();

        public SimpleDataHelper(IOSA adapter, bool keepVelocityOnCountChange = true) { this.adapter = adapter; }

        public int Count { get { return List.Count; } }
        public T this[int index] { get { return List[index]; } }

        public void NotifyListChangedExternally(bool keepVelocity = true) { adapter.ResetItems(List.Count); }

        public IEnumerator<T> GetEnumerator() { return List.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return List.GetEnumerator(); }
    }
}

namespace frame8.Logic.Misc.Other.Extensions
{
    public static class TransformExtensions
    {
        /// <summary>The component of the child at a path of names split by '/'.</summary>
        public static T GetComponentAtPath<T>(this Transform transform, string path) where T : Component
        {
            var child = transform.Find(path);
            return child == null ? null : child.GetComponent<T>();
        }

        public static T GetComponentAtPath<T>(this Transform transform, string path, out T component) where T : Component
        {
            return component = transform.GetComponentAtPath<T>(path);
        }
    }
}
