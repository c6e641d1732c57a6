/*
 * Adds aggregation on top of the flattening stream: values of repeated nodes are collected in
 * pendingArrays, keyed by output path, and written as one concatenated value per path instead of
 * one per item. Two sources feed that map. One is cursor, a PathCursor given paths through E and
 * names and attributes through Q and f, whose entries are moved into pendingArrays on each end
 * element. The other is a PendingGroup gathering one array item at a time in aggregate mode.
 * pendingArrays is written when the element whose path equals Output.Y() closes, before results
 * are flushed, when an open group is followed by a sibling with a different path, and in Finish.
 * remainingPaths holds configured keys not yet written, and when remainingPaths.o() reaches 0 the
 * tracking work stops. Initialize checks aggregateMode, so the order of SetAggregateMode and
 * Initialize matters.
 */
using System;

namespace CodeBuilders
{
    /// <summary>
    /// XML stream that retrieves specific nodes from a large XML stream and aggregates them.
    /// </summary>
    internal class XmlStreamAggregate : XmlStreamFlatten
    {
        /// <summary>
        /// Read by Initialize and by WriteStartElement; only SetAggregateMode sets it.
        /// </summary>
        private bool aggregateMode;
        private bool groupFlag;
        /// <summary>
        /// True if arrays for aggregation are tracked
        /// </summary>
        private bool hasAggregatePaths;
        /// <summary>
        /// Its keys, tried in three forms in WriteStartElement, decide where cursor.E is called.
        /// </summary>
        private PathMap aggregatePaths;
        /// <summary>
        /// Counterparts of HasArrayPaths, HasZeroIndexPaths and HasBracketPaths, computed for
        /// aggregatePaths.
        /// </summary>
        protected internal bool HasArrayAggregate;
        protected internal bool HasZeroAggregate;
        protected internal bool HasBracketAggregate;
        private PathCursor cursor;
        /// <summary>
        /// Array values to be written once the node is fully output
        /// </summary>
        private StringMap<string, StringBucket<string>> pendingArrays;
        /// <summary>
        /// Copy of the configured flatten keys; UpdateRemainingPaths removes each one as its value
        /// is written.
        /// </summary>
        private PathMap remainingPaths;
        /// <summary>
        /// Gates ClosePendingGroup, TrackAggregate and the documentArrays check in WriteRawValue.
        /// It is set in SetFlattenPaths and cleared by Initialize or UpdateRemainingPaths.
        /// </summary>
        private bool trackingPaths;
        /// <summary>
        /// Array paths found in the document, each mapped to Output.Y() at the time it was first
        /// found. Values under these paths are held for pending groups instead of being written
        /// directly.
        /// </summary>
        private StringMap<string, string> documentArrays;
        /// <summary>
        /// The item being gathered in aggregate mode; its text is added to pendingArrays under
        /// pendingGroup.P() when an element ends.
        /// </summary>
        private PendingGroup pendingGroup;
        /// <summary>
        /// Paired by index with attributeValues, these hold the attributes of the most recently
        /// started element. TrackAggregate replays them onto cursor once a child shows that element
        /// was a configured item.
        /// </summary>
        private StringBucket<string> attributeNames;
        private StringBucket<string> attributeValues;

        public XmlStreamAggregate(ResultBuilder results) : base(results)
        {
            cursor = new PathCursor();
            pendingArrays = new StringMap<string, StringBucket<string>>();
            remainingPaths = new PathMap();
            documentArrays = new StringMap<string, string>();
            attributeNames = new StringBucket<string>();
            attributeValues = new StringBucket<string>();
        }

        public override void Initialize(StringCollection<string> items)
        {
            // The base setup runs first; tracking is then reset when aggregate mode is off.
            base.Initialize(items);
            if (!aggregateMode)
            {
                trackingPaths = false;
                remainingPaths?.Clear();
                remainingPaths = null;
            }
        }

        public override void Finish()
        {
            // Pending arrays are written here whatever Output.R() returns, since the FlushResults
            // inside base.Finish writes them only when Output.R() holds.
            if (hasAggregatePaths)
            {
                WritePendingArrays();
            }
            base.Finish();
        }

        public override void SetAggregateMode(bool enabled)
        {
            aggregateMode = enabled;
        }

        public override void SetFlattenPaths(PathMap paths)
        {
            base.SetFlattenPaths(paths);
            if (HasPaths)
            {
                // Every configured key starts as remaining, with an empty value.
                remainingPaths = new PathMap(Paths.Count());
                KeyEnumerator keys = Paths.Keys();
                while (keys.MoveNext())
                {
                    remainingPaths.Set((string)keys.Current(), "");
                }

                trackingPaths = true;
            }
            else
            {
                trackingPaths = false;
            }
        }

        public override void SetAggregatePaths(PathMap paths)
        {
            // Same sorting as SetFlattenPaths in XmlStreamFlatten, but into the aggregate flags.
            // Entries go into the shared IndexMap, so flatten and aggregate lookups use one table.
            aggregatePaths = p(paths, base.q, false);
            hasAggregatePaths = aggregatePaths != null && aggregatePaths.Count() > 0;
            if (hasAggregatePaths)
            {
                KeyEnumerator keys = aggregatePaths.Keys();
                while (keys.MoveNext())
                {
                    string path = (string)keys.Current();
                    string attribute = "";
                    int at = path.IndexOf('@');
                    if (at > 0)
                    {
                        attribute = StringHelper.Y(path, at);
                        path = StringHelper.Slice(path, 0, at);
                    }
                    if (!HasBracketAggregate && path.EndsWith(@"]"))
                    {
                        HasBracketAggregate = true;
                    }
                    if (path.IndexOf('[') > 0)
                    {
                        HasArrayAggregate = true;
                        if (path.IndexOf("[0]") < path.Length - 3)
                        {
                            HasZeroAggregate = true;
                            string plainPath = StringUtil.BB(path, "[0]", "");
                            if (path.EndsWith("[0]"))
                            {
                                path = StringHelper.Slice(path, 0, path.Length - 3);
                            }
                            IndexMap.Put(plainPath + attribute, path + attribute);
                        }
                    }
                }
            }
        }

        public override void WriteStartElement(string info, string name, string namespaceUri, bool isContainer)
        {
            if (anc != null)
            {
                return;
            }
            // Captured before the base call extends IndexBuffer, so TrackAggregate receives the
            // parent's indexed path.
            string previousIndexPath = IndexBuffer.ToString();
            try
            {
                // A group is closed before the base handler pushes the new element, while
                // PathBuffer and IndexBuffer still describe the parent.
                if (aggregateMode)
                {
                    ClosePendingGroup(info, name, namespaceUri, isContainer);
                }
            }
            catch (Exception ex)
            {
                anc = ex;
                return;
            }
            base.WriteStartElement(info, name, namespaceUri, isContainer);
            if (!Output.R())
            {
                return;
            }
            try
            {
                // The key is tried three ways: as the plain path, as the indexed path after
                // IndexMap, and as that path plus "[n]" with n from
                // ElementStack.c(ElementStack.j() - 2). Each match calls cursor.E unless
                // cursor.c() is false and cursor.x(key) is true.
                if (hasAggregatePaths)
                {
                    string path = PathBuffer.ToString();
                    if (aggregatePaths.ContainsKey(path))
                    {
                        if (cursor.c() || !cursor.x(path))
                        {
                            cursor.E(path);
                        }
                    }
                    if (HasArrayAggregate)
                    {
                        string indexPath = IndexBuffer.ToString();
                        if (HasZeroAggregate)
                        {
                            if (IndexMap.ContainsKey(indexPath))
                            {
                                indexPath = IndexMap.Get(indexPath);
                            }
                        }
                        if (aggregatePaths.ContainsKey(indexPath))
                        {
                            if (cursor.c() || !cursor.x(indexPath))
                            {
                                cursor.E(indexPath);
                            }
                        }
                        if (HasBracketAggregate)
                        {
                            string itemPath = indexPath + @"[" + ElementStack.c(ElementStack.j() - 2) + @"]";
                            if (aggregatePaths.ContainsKey(itemPath))
                            {
                                if (cursor.c() || !cursor.x(itemPath))
                                {
                                    cursor.E(itemPath);
                                }
                            }
                        }
                    }
                    // When cursor.c() is false, the element name goes to cursor, along with its
                    // attributes under RecordLeaves.
                    if (!cursor.c())
                    {
                        cursor.Q(name);
                        if (RecordLeaves)
                        {
                            int count = ParseOptions.o();
                            for (int index = 0; index < count; index++)
                            {
                                cursor.f(ParseOptions.j(index), ParseOptions.Q(index));
                            }
                        }
                    }
                }
                if (aggregateMode)
                {
                    // Runs after the base handler, so PathBuffer and IndexBuffer already include
                    // this element and SeenPaths holds its parent.
                    TrackAggregate(previousIndexPath, info, name, namespaceUri, isContainer);
                }
            }
            catch (Exception ex)
            {
                anc = ex;
            }
        }

        public override void WriteEndElement(string info, string name, string namespaceUri, bool isContainer)
        {
            StringBucket<string> items;
            if (anc != null)
            {
                return;
            }
            try
            {
                // ValueBuffer is handed to cursor.T before the base handler clears it. Each entry
                // yielded while cursor.j() holds goes into the bucket for cursor.s(), which is
                // created on first use.
                if (cursor.c() == false)
                {
                    cursor.T(ValueBuffer.ToString());
                    cursor.P();
                    while (cursor.j())
                    {
                        if (pendingArrays.ContainsKey(cursor.s()))
                        {
                            pendingArrays.Get(cursor.s()).Add(cursor.a());
                        }
                        else
                        {
                            items = new StringBucket<string>();
                            items.Add(cursor.a());
                            pendingArrays.Put(cursor.s(), items);
                        }
                        cursor.x();
                    }
                }
                // The group's text goes into its bucket. A new bucket is made only when
                // documentArrays already knows the path, so a group on an unknown path adds
                // nothing.
                if (pendingGroup != null)
                {
                    pendingGroup.R(ValueBuffer.ToString());
                    pendingGroup.N();
                    if (pendingArrays.ContainsKey(pendingGroup.P()))
                    {
                        pendingArrays.Get(pendingGroup.P()).Add(pendingGroup.ToString());
                    }
                    else
                    {
                        if (documentArrays.ContainsKey(pendingGroup.P()))
                        {
                            items = new StringBucket<string>();
                            items.Add(pendingGroup.ToString());
                            pendingArrays.Put(pendingGroup.P(), items);
                        }
                    }
                }
                // Written before the base handler, whose Output.N() call for this same element
                // comes later.
                if (Output.R() && pendingArrays.Count() > 0 & PathBuffer.ToString().Equals(Output.Y()))
                {
                    WritePendingArrays();
                }

                base.WriteEndElement(info, name, namespaceUri, isContainer);
            }
            catch (Exception ex)
            {
                anc = ex;
            }
        }

        /// <summary>
        /// Flushes the buffer, writes out aggregate nodes if aggregation is enabled.
        /// </summary>
        protected internal override void FlushResults()
        {
            // Pending arrays go out before the base flush hands results onward.
            if (Output.R() && pendingArrays.Count() > 0)
            {
                WritePendingArrays();
            }

            base.FlushResults();
        }

        /// <summary>
        /// Calls WriteValue( string, bool ) with vetos bypassed [false]
        /// </summary>
        protected internal override void WriteRawValue(string name)
        {
            // Remaining keys are updated before writing, so tracking can end as soon as the last
            // configured key is met.
            UpdateRemainingPaths();
            if (trackingPaths)
            {
                string indexPath = IndexBuffer.ToString();
                if (IndexMap.ContainsKey(indexPath))
                {
                    indexPath = IndexMap.Get(indexPath);
                }
                // Values under a known document array use bypass true. Only a configured "[n]" key
                // for the item is written here; the rest waits for the pending group.
                if (documentArrays.ContainsKey(indexPath))
                {
                    base.WriteValue(name, true);
                    return;
                }
            }
            base.WriteRawValue(name);
        }

        /// <summary>
        /// Writes out all pending array values and clears them.
        /// </summary>
        private void WritePendingArrays()
        {
            // Each path's items are concatenated in insertion order and written once with the
            // Paths value for that path. The map is cleared after the loop so nothing is written
            // twice.
            KeyEnumerator keys = pendingArrays.Keys();
            while (keys.MoveNext())
            {
                string path = (string)keys.Current();
                StringBucket<string> items = pendingArrays.Get(path);
                TextBuffer buffer = new TextBuffer();
                foreach (string item in items)
                {
                    buffer.kv(item);
                }

                Output.W(path, (string)Paths.Get(path), buffer.ToString());
            }
            pendingArrays.Clear();
        }

        private void UpdateRemainingPaths()
        {
            // Nothing to do once tracking has ended or TrackAggregate has dropped remainingPaths.
            if (!trackingPaths || remainingPaths == null)
            {
                return;
            }
            // Each form this write matches is removed: the plain path, the indexed path plus "[n]"
            // from ElementStack.Q(), and the indexed path after IndexMap.
            string path = PathBuffer.ToString();
            if (remainingPaths.ContainsKey(path))
            {
                remainingPaths.Remove(path);
            }
            string indexPath = IndexBuffer.ToString();
            if (HasZeroIndexPaths)
            {
                if (IndexMap.ContainsKey(indexPath))
                {
                    indexPath = IndexMap.Get(indexPath);
                }
            }
            if (HasBracketPaths)
            {
                string itemPath = indexPath + @"[" + ElementStack.Q() + @"]";
                if (remainingPaths.ContainsKey(itemPath))
                {
                    remainingPaths.Remove(itemPath);
                }
            }
            if (HasArrayPaths)
            {
                if (remainingPaths.ContainsKey(indexPath))
                {
                    remainingPaths.Remove(indexPath);
                }
            }
            // With remainingPaths.o() at 0 the set is dropped and tracking stops, so later
            // elements skip this work.
            if (remainingPaths.Count() == 0)
            {
                remainingPaths = null;
                trackingPaths = false;
            }
        }

        private void ClosePendingGroup(string info, string name, string namespaceUri, bool isContainer)
        {
            if (!trackingPaths)
            {
                return;
            }
            // Acts only when a document array is known, a group is open, and that group's path
            // already has a bucket.
            if (documentArrays.Count() > 0 && pendingGroup != null && pendingArrays.ContainsKey(pendingGroup.P()))
            {
                string path;
                // The new element's path is built as IndexBuffer would extend: "[n]" from
                // ElementStack.Q() is added when n is above 0. With an empty IndexBuffer,
                // PathBuffer plus "/" and the name is used instead.
                if (IndexBuffer.T() > 0)
                {
                    path = IndexBuffer.ToString() + (ElementStack.Q() > 0 ? @"[" + ElementStack.Q() + @"]" : "") + @"/" + name;
                }
                else
                {
                    path = PathBuffer.ToString() + @"/" + name;
                }
                // A different path ends the run of items: the bucket is written at once, removed,
                // and the group released. The same path means another item of the same array, so
                // the bucket stays open.
                if (!pendingGroup.P().Equals(path) && pendingArrays.ContainsKey(pendingGroup.P()))
                {
                    StringBucket<string> items = pendingArrays.Get(pendingGroup.P());
                    TextBuffer buffer = new TextBuffer();
                    foreach (string item in items)
                    {
                        buffer.kv(item);
                    }

                    Output.W(pendingGroup.P(), (string)Paths.Get(pendingGroup.P()), buffer.ToString());
                    pendingArrays.Remove(pendingGroup.P());
                    pendingGroup.Y();
                    pendingGroup = null;
                }
            }
        }

        private void TrackAggregate(string indexPath, string info, string name, string namespaceUri, bool isContainer)
        {
            if (!trackingPaths)
            {
                return;
            }
            // Records whether cursor was given the parent as a configured item.
            bool started = false;
            int count;
            // Only parents deeper than the Output.Y() path take part.
            if (CurrentPathKey.Length > Output.Y().Length)
            {
                if (SeenPaths.ContainsKey(CurrentPathKey))
                {
                    if (Paths.ContainsKey(CurrentPathKey))
                    {
                        // The parent goes to cursor with its path, its last segment name at
                        // cursor.W() - 1, and the attributes saved when it started. Dropping
                        // remainingPaths stops UpdateRemainingPaths from here on.
                        if (cursor.c() || !cursor.x(CurrentPathKey))
                        {
                            cursor.E(CurrentPathKey);
                            cursor.E(StringHelper.Y(CurrentPathKey, CurrentPathKey.LastIndexOf('/') + 1), cursor.W() - 1);
                            for (int index = 0; index < attributeNames.Size(); index++)
                            {
                                cursor.c(attributeNames.ItemAt(index), attributeValues.ItemAt(index), cursor.W() - 1);
                            }
                            remainingPaths = null;
                            started = true;
                        }
                    }
                    // The same is tried for the parent's indexed path after IndexMap and, with
                    // HasBracketPaths, for that path plus "[n]" from
                    // ElementStack.c(ElementStack.j() - 2).
                    if (HasArrayPaths)
                    {
                        if (HasZeroIndexPaths && IndexMap.ContainsKey(indexPath))
                        {
                            indexPath = IndexMap.Get(indexPath);
                        }
                        if (Paths.ContainsKey(indexPath))
                        {
                            if (cursor.c() || !cursor.x(indexPath))
                            {
                                cursor.E(indexPath);
                                cursor.E(StringHelper.Y(CurrentPathKey, CurrentPathKey.LastIndexOf('/') + 1), cursor.W() - 1);
                                for (int index = 0; index < attributeNames.Size(); index++)
                                {
                                    cursor.c(attributeNames.ItemAt(index), attributeValues.ItemAt(index), cursor.W() - 1);
                                }
                                remainingPaths = null;
                                started = true;
                            }
                        }
                        if (HasBracketPaths)
                        {
                            string itemPath = indexPath + @"[" + ElementStack.c(ElementStack.j() - 2) + @"]";
                            if (Paths.ContainsKey(itemPath))
                            {
                                if (cursor.c() || !cursor.x(itemPath))
                                {
                                    cursor.E(itemPath);
                                    cursor.E(StringHelper.Y(CurrentPathKey, CurrentPathKey.LastIndexOf('/') + 1), cursor.W() - 1);
                                    for (int index = 0; index < attributeNames.Size(); index++)
                                    {
                                        cursor.c(attributeNames.ItemAt(index), attributeValues.ItemAt(index), cursor.W() - 1);
                                    }
                                    remainingPaths = null;
                                    started = true;
                                }
                            }
                        }
                    }
                }
                // The current element's attributes replace the saved ones, so a child opened next
                // can replay them.
                if (RecordLeaves)
                {
                    attributeNames.Clear();
                    attributeValues.Clear();
                    count = ParseOptions.o();
                    for (int index = 0; index < count; index++)
                    {
                        attributeNames.Add(ParseOptions.j(index));
                        attributeValues.Add(ParseOptions.Q(index));
                    }
                }
                // Once cursor holds the parent, an open group is dropped through pendingGroup.h().
                if (started && pendingGroup != null)
                {
                    pendingGroup.h();
                    pendingGroup = null;
                }
            }
            if (!started)
            {
                string arrayPath = IndexBuffer.ToString();
                if (IndexMap.ContainsKey(arrayPath))
                {
                    arrayPath = IndexMap.Get(arrayPath);
                }
                // When no parent was handed over, the element starts a group if its indexed path
                // after IndexMap is configured and its own path has not yet had children.
                if (Paths.ContainsKey(arrayPath) && !SeenPaths.ContainsKey(PathBuffer.ToString()))
                {
                    // The first time such a path appears with ElementStack.Q() above 0, it is
                    // recorded as a document array with the current Output.Y() and passed to
                    // Output.d. The previous group's text then seeds the bucket for that group's
                    // path.
                    if (ElementStack.Q() > 0 && !documentArrays.ContainsKey(arrayPath))
                    {
                        documentArrays.Put(arrayPath, Output.Y());
                        Output.d(arrayPath);
                        if (pendingGroup != null)
                        {
                            StringBucket<string> items = new StringBucket<string>();
                            items.Add(pendingGroup.ToString());
                            pendingArrays.Put(pendingGroup.P(), items);
                            pendingGroup.h();
                        }
                        remainingPaths = null;
                    }
                    // A fresh group is opened for each matching element, with its name and, under
                    // RecordLeaves, its attributes.
                    pendingGroup = new PendingGroup(arrayPath, groupFlag);
                    pendingGroup.M(name);
                    if (RecordLeaves)
                    {
                        attributeNames.Clear();
                        attributeValues.Clear();
                        count = ParseOptions.o();
                        for (int index = 0; index < count; index++)
                        {
                            pendingGroup.Q(ParseOptions.j(index), ParseOptions.Q(index));
                            attributeNames.Add(ParseOptions.j(index));
                            attributeValues.Add(ParseOptions.Q(index));
                        }
                    }
                }
                else
                {
                    // Otherwise the attributes are only saved, when the plain path is configured
                    // and RecordLeaves is set.
                    if (Paths.ContainsKey(PathBuffer.ToString()) && RecordLeaves)
                    {
                        attributeNames.Clear();
                        attributeValues.Clear();
                        count = ParseOptions.o();
                        for (int index = 0; index < count; index++)
                        {
                            attributeNames.Add(ParseOptions.j(index));
                            attributeValues.Add(ParseOptions.Q(index));
                        }
                    }
                }
            }
            // As at start, cursor receives the element's name and attributes when cursor.c() is
            // false.
            if (!cursor.c())
            {
                cursor.Q(name);
                if (RecordLeaves)
                {
                    count = ParseOptions.o();
                    for (int index = 0; index < count; index++)
                    {
                        cursor.f(ParseOptions.j(index), ParseOptions.Q(index));
                    }
                }
            }
        }
    }
}
