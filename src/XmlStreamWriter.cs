using System;

namespace CodeBuilders
{
    /// <summary>
    /// This class is the default implementation of the <c>IXmlStream</c> interface. Each instance
    /// represents an XML stream that is treated as a continuous stream of XML tokens.
    /// </summary>
    internal class XmlStreamWriter : XmlStreamBase, IXmlStream
    {
        /// <summary>
        /// Configured flatten paths, keyed by element path or by element path plus "@" and
        /// attribute name. The looked-up value is passed as the second argument of Output.SetColumn by
        /// WriteValue and WriteEntryValue.
        /// </summary>
        protected internal PathMap Paths;
        /// <summary>
        /// When true, values on paths missing from Paths are still written through Output.SetColumn, but
        /// only while Output.IsOpen() is true and the caller did not set bypass.
        /// </summary>
        protected internal bool AllowUpdate;

        /// <summary>
        /// The node paths that are output as records
        /// </summary>
        protected internal PathList ContainerPaths;
        /// <summary>
        /// The node paths whose children are matched by a wildcard
        /// </summary>
        protected internal PathList WildcardPaths;
        /// <summary>
        /// When true, each start element writes its attributes through WriteChildValues right after
        /// its name is pushed.
        /// </summary>
        protected internal bool RecordLeaves;

        /// <summary>
        /// Passed on as the PreserveWhitespace option in Initialize.
        /// </summary>
        private bool preserveWhitespace;

        protected internal XmlStreamBase.DepthTracker ElementStack;
        protected internal XmlOutput Output;
        /// <summary>
        /// Buffer for captured string value of a leaf node, cleared after the element is closed
        /// </summary>
        protected internal TextBuffer ValueBuffer;
        /// <summary>
        /// True if the current element was opened as a container
        /// </summary>
        protected internal bool ValueSuppressed;
        /// <summary>
        /// Full path to current node
        /// </summary>
        protected internal TextBuffer PathBuffer;
        /// <summary>
        /// Stack for cached node path lengths, allows the path to be restored when an element is closed
        /// </summary>
        private int[] pathStack;
        /// <summary>
        /// Current index in path cache
        /// </summary>
        private int pathDepth;
        /// <summary>
        /// Cached in Initialize and InitPaths so per-event code can skip map lookups when nothing
        /// of that kind is configured.
        /// </summary>
        protected internal bool HasPaths;
        protected internal bool HasWildcards;
        protected internal bool HasAttributePaths;
        /// <summary>
        /// Every parent path that has had a child element opened. WriteEndElement writes no text
        /// value for an element whose own path is in here, so only leaves produce values.
        /// </summary>
        protected internal PathMap SeenPaths;
        /// <summary>
        /// Set in Initialize when a configured item path is one character long, which is "/" here,
        /// or when no items are given.
        /// </summary>
        protected internal bool HasPendingRoot;
        protected internal ResultBuilder Results;
        protected internal ParserOptions ParseOptions;
        protected internal ResultHandler ResultSink;
        /// <summary>
        /// Path of the parent of the element being opened, read before the new name is pushed.
        /// </summary>
        protected internal string CurrentPath;
        /// <summary>
        /// Name of the element most recently replaced by a wildcard
        /// </summary>
        protected internal string PendingElement;

        public XmlStreamWriter(ResultBuilder results)
        {
            Results = results;
            Output = new XmlOutput();
            ElementStack = new XmlStreamBase.DepthTracker();
            ValueBuffer = new TextBuffer();
            PathBuffer = new TextBuffer();
            SeenPaths = new PathMap();
            ContainerPaths = new PathList();
            WildcardPaths = new PathList();
            AllowUpdate = true;
            RecordLeaves = true;
            ParseOptions = new ParserOptions(this);
        }

        public virtual void Initialize(StringCollection<string> items)
        {
            ParseOptions = new ParserOptions(this);
            ParseOptions.SetValidate(false);
            ParseOptions.SetNamespaces(false);
            ParseOptions.AddSetting("CacheContent=False");
            ParseOptions.AddSetting("Charset=" + Charset);
            ParseOptions.AddSetting("StringProcessingOptions=1");
            ParseOptions.AddSetting("DisableEvalEntityEvent=True");
            ParseOptions.AddSetting("PreserveWhitespace=" + preserveWhitespace);
            // With no items, "/" becomes the only container path, so the document is one record.
            if (items.Size() == 0)
            {
                ContainerPaths.Add(@"/");
                HasPendingRoot = true;
            }
            else
            {
                StringEnumerator<string> enumerator = items.Enumerate();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string item = enumerator.Current;
                        string path = NormalizePath(item, true);
                        if (path.EndsWith(@"/*"))
                        {
                            WildcardPaths.Add(StringHelper.Slice(path, 0, path.Length - 2));
                        }
                        else
                        {
                            ContainerPaths.Add(path);
                            if (path.Length == 1)
                            {
                                // HasPendingRoot then drives the extra "/" handling in
                                // WriteStartElement, WriteEndElement and Finish.
                                HasPendingRoot = true;
                            }
                        }
                    }
                }
                finally
                {
                    // The enumerator is disposed even when the loop body throws.
                    if (enumerator != null)
                    {
                        ((IDisposable)enumerator).Dispose();
                    }
                }
            }
            Output.Clear();
            PathBuffer.SetLength(0);
            // Room for 64 nesting levels, doubled by GrowPathStack on demand. A depth of -1 marks
            // an empty stack, so the first PushPath writes slot 0.
            pathStack = new int[64];
            pathDepth = -1;
            HasPaths = Paths != null && Paths.Count() > 0;
            // Computed after the loop, so it covers every wildcard item just added.
            HasWildcards = WildcardPaths != null && WildcardPaths.Size() > 0;
        }

        /// <summary>
        /// Ends an XML processing session.
        /// </summary>
        public virtual void Finish()
        {
            if (HasPendingRoot && Output.IsOpen())
            {
                Output.Close();
                FlushResults();
            }
            Output.Clear();
            ThrowError();
        }

        public virtual StringMap<string, string> GetFlattenedValues()
        {
            throw new XmlStreamException("XmlStream", "Use XmlStreamFlatten for flattening functionality.");
        }

        public virtual StringMap<string, string> GetFlattenedNames()
        {
            throw new XmlStreamException("XmlStream", "Use XmlStreamFlatten for flattening functionality.");
        }

        public virtual void SetFlattenPaths(PathMap paths)
        {
            // fillMissing is true here, while XmlStreamFlatten passes false.
            InitPaths(paths, true);
        }

        protected internal void InitPaths(PathMap paths, bool fillMissing)
        {
            Paths = NormalizePaths(paths, PathPrefix, fillMissing);
            HasPaths = paths != null && paths.Count() > 0;
            if (HasPaths)
            {
                // Sets HasAttributePaths from the first key whose StringHelper.Substring part, taken from
                // its last '/', contains "[@". Later keys are not examined.
                KeyEnumerator keys = Paths.Keys();
                while (keys.MoveNext())
                {
                    string path = (string)keys.Current();
                    if (StringHelper.Substring(path, path.LastIndexOf('/')).Contains("[@"))
                    {
                        HasAttributePaths = true;
                        break;
                    }
                }
            }
        }

        public virtual void SetAggregateMode(bool enabled)
        {
            throw new XmlStreamException("XmlStream", "Use XmlStreamAggregate for aggregate functionality.");
        }

        public virtual void SetAggregatePaths(PathMap paths)
        {
            throw new XmlStreamException("XmlStream", "Use XmlStreamAggregate for aggregate functionality.");
        }

        /// <summary>
        /// Text from several events of the same element accumulates in ValueBuffer until the
        /// element ends.
        /// </summary>
        public virtual void AppendText(string text)
        {
            if (Error != null)
            {
                return;
            }

            try
            {
                ValueBuffer.Append(text);
            }
            catch (Exception ex)
            {
                Error = ex;
            }
        }

        public virtual void WriteStartElement(string info, string name, string namespaceUri, bool isContainer)
        {
            if (Error != null)
            {
                return;
            }
            // Set first so the end handler's WriteValue can send a null value for a container. A
            // nested start overwrites it, so only the element closing next uses it.
            ValueSuppressed = isContainer;
            try
            {
                // pathDepth is the top slot in use, so when it equals the last index the next
                // PushPath would write past the array. Growing first keeps the push in range.
                if (pathDepth == pathStack.Length - 1)
                {
                    GrowPathStack();
                }
                // A ':' after the first character splits off a prefix, so "ns:item" and "item"
                // give the same path. A name starting with ':' is kept as is.
                int colon = name.IndexOf(':');
                if (colon > 0)
                {
                    name = StringHelper.Substring(name, colon + 1);
                }
                ElementStack.Push(name);
                // The parent's text before this child is no part of the child's value.
                ValueBuffer.SetLength(0);
                // Read before PushPath, so this is the parent's path. Adding it to SeenPaths marks
                // the parent as having children.
                CurrentPath = PathBuffer.ToString();
                if (!SeenPaths.Contains(CurrentPath))
                {
                    SeenPaths.Set(CurrentPath, "");
                }
                string path = null;
                if (HasPendingRoot && !Output.IsOpen() && PathBuffer.Length() == 0)
                {
                    Output.Open(@"/");
                }
                if (HasWildcards)
                {
                    path = PathBuffer.ToString();
                }
                if (HasWildcards && WildcardPaths.Contains(path))
                {
                    PendingElement = name;
                    Output.Open(path + @"/*");
                    name = "*";
                }
                else if (HasWildcards && Output.RecordPath().Equals(path) && path.EndsWith(@"/*"))
                {
                    path = StringHelper.Slice(path, 0, path.Length - 1) + PendingElement;
                    SeenPaths.Set(path, "");
                }
                PushPath(@"/" + name);
                path = PathBuffer.ToString();
                // Results gathered so far are flushed before Output.Open receives the new container
                // path.
                if (ContainerPaths.Contains(path))
                {
                    FlushResults();
                    Output.Open(path);
                }
                // In XmlStreamFlatten this call returns at once, because that class writes
                // attributes itself after indexing.
                if (RecordLeaves)
                {
                    WriteChildValues();
                }
            }
            catch (Exception ex)
            {
                Error = ex;
            }
        }

        public virtual void WriteEndElement(string info, string name, string namespaceUri, bool isContainer)
        {
            if (Error != null)
            {
                return;
            }
            if (name.IndexOf(':') > 0)
            {
                name = StringHelper.Substring(name, name.IndexOf(':') + 1);
            }
            // Read before PopPath, so this is the closing element's own path.
            string path = PathBuffer.ToString();
            // When the closing element's path equals Output.RecordPath(), Output.Close() runs before the
            // element's own value is written below.
            if (Output.IsOpen() && path.Equals(Output.RecordPath()))
            {
                try
                {
                    Output.Close();
                }
                catch (Exception ex)
                {
                    Error = ex;
                }
            }
            if (HasWildcards && WildcardPaths.Contains(path) == false && path.EndsWith(@"/*"))
            {
                path = StringHelper.Slice(path, 0, path.Length - 1) + name;
            }
            // pathDepth 0 means the outermost element still on the stack is closing. Results are
            // flushed, or with "/" configured and Output.IsOpen() true its value is written, and the
            // state is reset before returning.
            if (pathDepth == 0)
            {
                try
                {
                    if (HasPendingRoot && Output.IsOpen())
                    {
                        WriteRawValue(name);
                    }
                    else
                    {
                        FlushResults();
                    }
                    ValueSuppressed = false;
                    ValueBuffer.SetLength(0);
                    ElementStack.Pop();
                    PopPath();
                    return;
                }
                catch (Exception ex)
                {
                    Error = ex;
                }
            }
            else if (SeenPaths.ContainsKey(path))
            {
                // Text after the last child is dropped, so the next element starts empty.
                ValueBuffer.SetLength(0);
                ElementStack.Pop();
                PopPath();
                return;
            }

            // For a leaf, the buffered text goes out, ValueBuffer is cleared so the next element
            // starts empty, and the path is popped back to the parent.
            try
            {
                WriteRawValue(name);
            }
            catch (Exception ex)
            {
                Error = ex;
            }
            ValueSuppressed = false;
            ValueBuffer.SetLength(0);
            ElementStack.Pop();
            PopPath();
        }

        public void WriteAttributeValue(string name, string value)
        {
            if (Error != null)
            {
                return;
            }

            // Attribute values land in the same buffer as text, so they become part of the
            // element's captured value.
            ValueBuffer.Append(value);
        }

        public void WriteComment(string text)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteCharRef(int code, string text)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteDoctype(string name, string[] identifiers)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteEvdeFen(string text)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteRaw(string text)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteWhitespace(string text)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteNamespace(string prefix, string uri)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteEntityReference(string name)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        public void WriteXmlDeclaration(string version)
        {
            // It is unnecessary to perform any special behavior for this event
        }

        /// <summary>
        /// Writes out the attributes of the current node.
        /// </summary>
        protected internal virtual void WriteChildValues()
        {
            // For each index below ParseOptions.AttributeCount(), the key is the element path, "@" and
            // ParseOptions.AttributeName(index), e.g. "/orders/order@id" when AttributeName returns "id".
            // ParseOptions.AttributeValue(index) is passed as the value.
            int count = ParseOptions.AttributeCount();
            for (int index = 0; index < count; index++)
            {
                string path = PathBuffer.ToString() + @"@" + ParseOptions.AttributeName(index);
                WriteEntry(path, ParseOptions.AttributeName(index), ParseOptions.AttributeValue(index));
            }
        }

        /// <summary>
        /// Calls WriteValue( string, bool ) with vetos bypassed [false]
        /// </summary>
        protected internal virtual void WriteRawValue(string name)
        {
            // bypass false leaves the AllowUpdate branch of WriteValue open.
            WriteValue(name, false);
        }

        /// <summary>
        /// Outputs the captured text value of the current node.
        /// </summary>
        /// <param name = "name">The local name of the element</param>
        /// <param name = "bypass">The vetos flag (may be turned off by sub-classes)</param>
        protected internal virtual void WriteValue(string name, bool bypass)
        {
            string path = PathBuffer.ToString();
            // A configured path wins and returns at once. A container element sends a null value
            // in place of its buffer.
            if (HasPaths && Paths.ContainsKey(path))
            {
                Output.SetColumn(path, (string)Paths.Get(path), ValueSuppressed ? null : ValueBuffer.ToString());
                return;
            }
            // Otherwise a value goes out only when AllowUpdate is set, bypass is false and
            // Output.IsOpen() holds. If any of these fails, nothing is written.
            if (AllowUpdate && !bypass && Output.IsOpen())
            {
                if (HasWildcards && !WildcardPaths.Contains(path) && path.EndsWith(@"/*"))
                {
                    path = StringHelper.Slice(path, 0, path.Length - 1) + name;
                }
                Output.SetColumn(path, ValueBuffer.ToString());
            }
        }

        /// <summary>
        /// Filters for certain values from attribute event and outputs it.
        /// </summary>
        /// <param name = "path">The current path</param>
        /// <param name = "name">The local name of the attribute</param>
        /// <param name = "value">The value of the attribute</param>
        protected internal virtual void WriteEntry(string path, string name, string value)
        {
            WriteEntryValue(path, name, value, false);
        }

        /// <summary>
        /// Filters for certain values from attribute event and outputs it.
        /// </summary>
        /// <param name = "path">The current path</param>
        /// <param name = "name">The local name of the attribute</param>
        /// <param name = "value">The value of the attribute</param>
        /// <param name = "bypass">The vetos flag (may be turned off by sub-classes)</param>
        protected internal virtual void WriteEntryValue(string path, string name, string value, bool bypass)
        {
            // attributeName stays null except for wildcard attributes directly under the
            // Output.RecordPath() path.
            string attributeName = null;
            if (HasPaths && Paths.ContainsKey(path))
            {
                Output.SetColumn(path, (string)Paths.Get(path), value);
                return;
            }
            if (AllowUpdate && !bypass && Output.IsOpen())
            {
                // For a wildcard attribute path, the name is passed on only when the path starts
                // with Output.RecordPath() followed by "@". The path is then given to StringUtil.Replace with
                // "*" and "".
                if (HasWildcards && path.Contains(@"/*"))
                {
                    if (path.StartsWith(Output.RecordPath() + @"@"))
                    {
                        attributeName = name;
                    }
                    path = StringUtil.Replace(path, "*", "");
                }
                Output.SetColumn(path, attributeName, value);
            }
        }

        /// <summary>
        /// Saves and extends the current node path.
        /// </summary>
        /// <param name = "fragment">The fragment to add to the path</param>
        protected internal void PushPath(string fragment)
        {
            // Example: with "/a" in the buffer, pushing "/b" stores 2 and leaves "/a/b". PopPath
            // then calls PathBuffer.SetLength(2) to get "/a" back.
            pathDepth++;
            pathStack[pathDepth] = PathBuffer.Length();
            PathBuffer.Append(fragment);
        }

        /// <summary>
        /// Restores the last node path.
        /// </summary>
        protected internal void PopPath()
        {
            // An end event with no matching push returns quietly, so pathDepth never goes below
            // -1.
            if (pathDepth < 0)
            {
                return;
            }
            PathBuffer.SetLength(pathStack[pathDepth]);
            pathDepth--;
        }

        /// <summary>
        /// Flushes the buffer.
        /// </summary>
        protected internal virtual void FlushResults()
        {
            // Loops while Output.Next() is true. Each pass fills Results.CA() with Output.Names() and
            // Output.Values(), then hands it to ResultSink.Handle, or calls Results.qv() when no sink is
            // set.
            while (Output.Next())
            {
                ResultItem item = Results.CA();
                item.qr(true);
                item.qL(Output.Names());
                item.qb(Output.Values());
                if (ResultSink == null)
                {
                    Results.qv();
                }
                else
                {
                    ResultSink.Handle(Results);
                }
            }
        }

        /// <summary>
        /// Extends the internal node path buffer.
        /// </summary>
        private void GrowPathStack()
        {
            // Example: a full 64-slot stack becomes 128 slots. Only slots 0 to pathDepth hold live
            // lengths, so only those are copied.
            int size = pathStack.Length * 2;
            int[] grown = new int[size];
            for (int index = 0; index <= pathDepth; index++)
            {
                grown[index] = pathStack[index];
            }

            pathStack = grown;
        }

        public static int DefaultMode = XmlOutput.DefaultMode;
        public static int FallbackMode = XmlOutput.FallbackMode;
    }
}
