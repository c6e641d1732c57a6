/*
 * Adds aggregation on top of the flattening stream: values of repeated nodes are collected in
 * pendingArrays, keyed by output path, and written as one concatenated value per path instead of
 * one per item. Two sources feed that map. One is cursor, a PathCursor given paths through Start and
 * names and attributes through Open and AddAttribute, whose entries are moved into pendingArrays on each end
 * element. The other is a PendingGroup gathering one array item at a time in aggregate mode.
 * pendingArrays is written when the element whose path equals Output.RecordPath() closes, before results
 * are flushed, when an open group is followed by a sibling with a different path, and in Finish.
 * remainingPaths holds configured keys not yet written, and when remainingPaths.Count() reaches 0 the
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
        /// Its keys, tried in three forms in WriteStartElement, decide where cursor.Start is called.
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
        /// Array paths found in the document, each mapped to Output.RecordPath() at the time it was first
        /// found. Values under these paths are held for pending groups instead of being written
        /// directly.
        /// </summary>
        private StringMap<string, string> documentArrays;
        /// <summary>
        /// The item being gathered in aggregate mode; its text is added to pendingArrays under
        /// pendingGroup.Path() when an element ends.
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
            // Pending arrays are written here whatever Output.IsOpen() returns, since the FlushResults
            // inside base.Finish writes them only when Output.IsOpen() holds.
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
            aggregatePaths = NormalizePaths(paths, base.PathPrefix, false);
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
                        attribute = StringHelper.Substring(path, at);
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
                            string plainPath = StringUtil.Replace(path, "[0]", "");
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
            if (Error != null)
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
                Error = ex;
                return;
            }
            base.WriteStartElement(info, name, namespaceUri, isContainer);
            if (!Output.IsOpen())
            {
                return;
            }
            try
            {
                // The key is tried three ways: as the plain path, as the indexed path after
                // IndexMap, and as that path plus "[n]" with n from
                // ElementStack.IndexAt(ElementStack.Depth() - 2). Each match calls cursor.Start unless
                // cursor.IsIdle() is false and cursor.IsCapturing(key) is true.
                if (hasAggregatePaths)
                {
                    string path = PathBuffer.ToString();
                    if (aggregatePaths.ContainsKey(path))
                    {
                        if (cursor.IsIdle() || !cursor.IsCapturing(path))
                        {
                            cursor.Start(path);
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
                            if (cursor.IsIdle() || !cursor.IsCapturing(indexPath))
                            {
                                cursor.Start(indexPath);
                            }
                        }
                        if (HasBracketAggregate)
                        {
                            string itemPath = indexPath + @"[" + ElementStack.IndexAt(ElementStack.Depth() - 2) + @"]";
                            if (aggregatePaths.ContainsKey(itemPath))
                            {
                                if (cursor.IsIdle() || !cursor.IsCapturing(itemPath))
                                {
                                    cursor.Start(itemPath);
                                }
                            }
                        }
                    }
                    // When cursor.IsIdle() is false, the element name goes to cursor, along with its
                    // attributes under RecordLeaves.
                    if (!cursor.IsIdle())
                    {
                        cursor.Open(name);
                        if (RecordLeaves)
                        {
                            int count = ParseOptions.AttributeCount();
                            for (int index = 0; index < count; index++)
                            {
                                cursor.AddAttribute(ParseOptions.AttributeName(index), ParseOptions.AttributeValue(index));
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
                Error = ex;
            }
        }

        public override void WriteEndElement(string info, string name, string namespaceUri, bool isContainer)
        {
            StringBucket<string> items;
            if (Error != null)
            {
                return;
            }
            try
            {
                // ValueBuffer is handed to cursor.AppendText before the base handler clears it. Each entry
                // yielded while cursor.HasCaptured() holds goes into the bucket for cursor.CapturedPath(), which is
                // created on first use.
                if (cursor.IsIdle() == false)
                {
                    cursor.AppendText(ValueBuffer.ToString());
                    cursor.Close();
                    while (cursor.HasCaptured())
                    {
                        if (pendingArrays.ContainsKey(cursor.CapturedPath()))
                        {
                            pendingArrays.Get(cursor.CapturedPath()).Add(cursor.CapturedXml());
                        }
                        else
                        {
                            items = new StringBucket<string>();
                            items.Add(cursor.CapturedXml());
                            pendingArrays.Put(cursor.CapturedPath(), items);
                        }
                        cursor.RemoveCaptured();
                    }
                }
                // The group's text goes into its bucket. A new bucket is made only when
                // documentArrays already knows the path, so a group on an unknown path adds
                // nothing.
                if (pendingGroup != null)
                {
                    pendingGroup.SetText(ValueBuffer.ToString());
                    pendingGroup.Close();
                    if (pendingArrays.ContainsKey(pendingGroup.Path()))
                    {
                        pendingArrays.Get(pendingGroup.Path()).Add(pendingGroup.ToString());
                    }
                    else
                    {
                        if (documentArrays.ContainsKey(pendingGroup.Path()))
                        {
                            items = new StringBucket<string>();
                            items.Add(pendingGroup.ToString());
                            pendingArrays.Put(pendingGroup.Path(), items);
                        }
                    }
                }
                // Written before the base handler, whose Output.Close() call for this same element
                // comes later.
                if (Output.IsOpen() && pendingArrays.Count() > 0 & PathBuffer.ToString().Equals(Output.RecordPath()))
                {
                    WritePendingArrays();
                }

                base.WriteEndElement(info, name, namespaceUri, isContainer);
            }
            catch (Exception ex)
            {
                Error = ex;
            }
        }

        /// <summary>
        /// Flushes the buffer, writes out aggregate nodes if aggregation is enabled.
        /// </summary>
        protected internal override void FlushResults()
        {
            // Pending arrays go out before the base flush hands results onward.
            if (Output.IsOpen() && pendingArrays.Count() > 0)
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
                    buffer.Append(item);
                }

                Output.SetColumn(path, (string)Paths.Get(path), buffer.ToString());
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
            // from ElementStack.CurrentIndex(), and the indexed path after IndexMap.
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
                string itemPath = indexPath + @"[" + ElementStack.CurrentIndex() + @"]";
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
            // With remainingPaths.Count() at 0 the set is dropped and tracking stops, so later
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
            if (documentArrays.Count() > 0 && pendingGroup != null && pendingArrays.ContainsKey(pendingGroup.Path()))
            {
                string path;
                // The new element's path is built as IndexBuffer would extend: "[n]" from
                // ElementStack.CurrentIndex() is added when n is above 0. With an empty IndexBuffer,
                // PathBuffer plus "/" and the name is used instead.
                if (IndexBuffer.Length() > 0)
                {
                    path = IndexBuffer.ToString() + (ElementStack.CurrentIndex() > 0 ? @"[" + ElementStack.CurrentIndex() + @"]" : "") + @"/" + name;
                }
                else
                {
                    path = PathBuffer.ToString() + @"/" + name;
                }
                // A different path ends the run of items: the bucket is written at once, removed,
                // and the group released. The same path means another item of the same array, so
                // the bucket stays open.
                if (!pendingGroup.Path().Equals(path) && pendingArrays.ContainsKey(pendingGroup.Path()))
                {
                    StringBucket<string> items = pendingArrays.Get(pendingGroup.Path());
                    TextBuffer buffer = new TextBuffer();
                    foreach (string item in items)
                    {
                        buffer.Append(item);
                    }

                    Output.SetColumn(pendingGroup.Path(), (string)Paths.Get(pendingGroup.Path()), buffer.ToString());
                    pendingArrays.Remove(pendingGroup.Path());
                    pendingGroup.Drop();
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
            // Only parents deeper than the Output.RecordPath() path take part.
            if (CurrentPathKey.Length > Output.RecordPath().Length)
            {
                if (SeenPaths.ContainsKey(CurrentPathKey))
                {
                    if (Paths.ContainsKey(CurrentPathKey))
                    {
                        // The parent goes to cursor with its path, its last segment name at
                        // cursor.Depth() - 1, and the attributes saved when it started. Dropping
                        // remainingPaths stops UpdateRemainingPaths from here on.
                        if (cursor.IsIdle() || !cursor.IsCapturing(CurrentPathKey))
                        {
                            cursor.Start(CurrentPathKey);
                            cursor.OpenElement(StringHelper.Substring(CurrentPathKey, CurrentPathKey.LastIndexOf('/') + 1), cursor.Depth() - 1);
                            for (int index = 0; index < attributeNames.Size(); index++)
                            {
                                cursor.AddAttribute(attributeNames.ItemAt(index), attributeValues.ItemAt(index), cursor.Depth() - 1);
                            }
                            remainingPaths = null;
                            started = true;
                        }
                    }
                    // The same is tried for the parent's indexed path after IndexMap and, with
                    // HasBracketPaths, for that path plus "[n]" from
                    // ElementStack.IndexAt(ElementStack.Depth() - 2).
                    if (HasArrayPaths)
                    {
                        if (HasZeroIndexPaths && IndexMap.ContainsKey(indexPath))
                        {
                            indexPath = IndexMap.Get(indexPath);
                        }
                        if (Paths.ContainsKey(indexPath))
                        {
                            if (cursor.IsIdle() || !cursor.IsCapturing(indexPath))
                            {
                                cursor.Start(indexPath);
                                cursor.OpenElement(StringHelper.Substring(CurrentPathKey, CurrentPathKey.LastIndexOf('/') + 1), cursor.Depth() - 1);
                                for (int index = 0; index < attributeNames.Size(); index++)
                                {
                                    cursor.AddAttribute(attributeNames.ItemAt(index), attributeValues.ItemAt(index), cursor.Depth() - 1);
                                }
                                remainingPaths = null;
                                started = true;
                            }
                        }
                        if (HasBracketPaths)
                        {
                            string itemPath = indexPath + @"[" + ElementStack.IndexAt(ElementStack.Depth() - 2) + @"]";
                            if (Paths.ContainsKey(itemPath))
                            {
                                if (cursor.IsIdle() || !cursor.IsCapturing(itemPath))
                                {
                                    cursor.Start(itemPath);
                                    cursor.OpenElement(StringHelper.Substring(CurrentPathKey, CurrentPathKey.LastIndexOf('/') + 1), cursor.Depth() - 1);
                                    for (int index = 0; index < attributeNames.Size(); index++)
                                    {
                                        cursor.AddAttribute(attributeNames.ItemAt(index), attributeValues.ItemAt(index), cursor.Depth() - 1);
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
                    count = ParseOptions.AttributeCount();
                    for (int index = 0; index < count; index++)
                    {
                        attributeNames.Add(ParseOptions.AttributeName(index));
                        attributeValues.Add(ParseOptions.AttributeValue(index));
                    }
                }
                // Once cursor holds the parent, an open group is dropped through pendingGroup.Drop().
                if (started && pendingGroup != null)
                {
                    pendingGroup.Drop();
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
                    // The first time such a path appears with ElementStack.CurrentIndex() above 0, it is
                    // recorded as a document array with the current Output.RecordPath() and passed to
                    // Output.RemoveColumn. The previous group's text then seeds the bucket for that group's
                    // path.
                    if (ElementStack.CurrentIndex() > 0 && !documentArrays.ContainsKey(arrayPath))
                    {
                        documentArrays.Put(arrayPath, Output.RecordPath());
                        Output.RemoveColumn(arrayPath);
                        if (pendingGroup != null)
                        {
                            StringBucket<string> items = new StringBucket<string>();
                            items.Add(pendingGroup.ToString());
                            pendingArrays.Put(pendingGroup.Path(), items);
                            pendingGroup.Drop();
                        }
                        remainingPaths = null;
                    }
                    // A fresh group is opened for each matching element, with its name and, under
                    // RecordLeaves, its attributes.
                    pendingGroup = new PendingGroup(arrayPath, groupFlag);
                    pendingGroup.SetName(name);
                    if (RecordLeaves)
                    {
                        attributeNames.Clear();
                        attributeValues.Clear();
                        count = ParseOptions.AttributeCount();
                        for (int index = 0; index < count; index++)
                        {
                            pendingGroup.AddAttribute(ParseOptions.AttributeName(index), ParseOptions.AttributeValue(index));
                            attributeNames.Add(ParseOptions.AttributeName(index));
                            attributeValues.Add(ParseOptions.AttributeValue(index));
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
                        count = ParseOptions.AttributeCount();
                        for (int index = 0; index < count; index++)
                        {
                            attributeNames.Add(ParseOptions.AttributeName(index));
                            attributeValues.Add(ParseOptions.AttributeValue(index));
                        }
                    }
                }
            }
            // As at start, cursor receives the element's name and attributes when cursor.IsIdle() is
            // false.
            if (!cursor.IsIdle())
            {
                cursor.Open(name);
                if (RecordLeaves)
                {
                    count = ParseOptions.AttributeCount();
                    for (int index = 0; index < count; index++)
                    {
                        cursor.AddAttribute(ParseOptions.AttributeName(index), ParseOptions.AttributeValue(index));
                    }
                }
            }
        }
    }
}
