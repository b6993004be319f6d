// Stand-in for CSLA .NET 3.x (ReadOnlyBase, ReadOnlyListBase, EditableRootListBase, CommandBase), written from the SelviBex callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Csla
{
    [Serializable]
    public abstract class ReadOnlyBase<T>
    {
        /// <summary>The value that identifies the object.</summary>
        protected virtual object GetIdValue() => null;
    }

    /// <summary>
    /// A bindable list that is read-only unless the subclass lifts IsReadOnly: while it is set,
    /// adding, removing, replacing and clearing throw NotSupportedException.
    /// </summary>
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : BindingList<C>
    {
        public bool IsReadOnly { get; protected set; } = true;

        public void AddRange(IEnumerable<C> items)
        {
            foreach (var item in items)
                Add(item);
        }

        protected override void InsertItem(int index, C item)
        {
            CheckWritable();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            CheckWritable();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, C item)
        {
            CheckWritable();
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            CheckWritable();
            base.ClearItems();
        }

        private void CheckWritable()
        {
            if (IsReadOnly)
                throw new NotSupportedException("The list is read-only");
        }
    }

    /// <summary>A bindable list of root objects, each saved on its own.</summary>
    [Serializable]
    public abstract class EditableRootListBase<T> : BindingList<T> where T : BusinessBase<T>
    {
    }

    /// <summary>A command run through DataPortal.Execute.</summary>
    [Serializable]
    public abstract class CommandBase
    {
        protected virtual void DataPortal_Execute() => throw new NotSupportedException("DataPortal_Execute is not implemented by " + GetType().Name);
    }
}
