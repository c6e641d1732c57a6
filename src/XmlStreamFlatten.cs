/*
 * Extends the path-driven writer with a second path, IndexBuffer, that follows PathBuffer but
 * inserts array item indexes, so values below repeated elements get keys such as "/a/b[2]/c".
 * SetFlattenPaths sorts the configured paths by their bracket forms and fills IndexMap, which
 * links an unindexed form of a path to its configured "[0]" form. Each start element runs the base
 * handler first, then extends IndexBuffer and writes attributes under the indexed path. Each end
 * element runs the base handler, then PopIndex, so both paths shrink in the same order. WriteValue
 * and WriteEntry try indexed keys first and fall back to the base methods with bypass true.
 */
using System;

namespace CodeBuilders
{
    /// <summary>
    /// XML stream that writes values below arrays with the item indexes in their paths.
    /// </summary>
    internal class XmlStreamFlatten : XmlStreamWriter
    {
        /// <summary>
        /// Set when a configured path, with any "@" attribute part removed, ends in "]". This
        /// enables the extra "[n]" keys in WriteValue and WriteEntry.
        /// </summary>
        protected internal bool HasBracketPaths;
        protected internal bool HasZeroIndexPaths;
        /// <summary>
        /// Set when a configured path has a '[' after its first character.
        /// </summary>
        protected internal bool HasArrayPaths;
        /// <summary>
        /// Current output path, including array item indexes
        /// </summary>
        protected internal TextBuffer IndexBuffer;
        /// <summary>
        /// Stack of output path lengths
        /// </summary>
        private int[] indexStack;
        /// <summary>
        /// Current index in the output path stack
        /// </summary>
        private int indexDepth;
        /// <summary>
        /// Keyed by StringUtil.Replace(path, "[0]", "") plus the attribute part, with the configured
        /// form as the value. Lookups translate IndexBuffer paths here before consulting Paths.
        /// </summary>
        protected internal StringMap<string, string> IndexMap;
        /// <summary>
        /// Path of the parent node, taken before the element was opened
        /// </summary>
        protected internal string CurrentPathKey;
        /// <summary>
        /// False while the base WriteStartElement runs, so the WriteChildValues call made there
        /// returns at once. It becomes true only after IndexBuffer is extended, so attributes are
        /// written once, under the indexed path.
        /// </summary>
        private bool childValuesEnabled;

        public XmlStreamFlatten(ResultBuilder results) : base(results)
        {
            IndexBuffer = new TextBuffer();
            indexStack = new int[64];
            indexDepth = -1;
            IndexMap = new StringMap<string, string>();
        }

        public override void SetFlattenPaths(PathMap paths)
        {
            // fillMissing is false, unlike the base SetFlattenPaths.
            InitPaths(paths, false);
            if (HasPaths)
            {
                KeyEnumerator keys = Paths.Keys();
                while (keys.MoveNext())
                {
                    string path = (string)keys.Current();
                    string attribute = "";
                    // The attribute part from the first '@' is split off so the bracket checks see
                    // only the element path. It is then added back to both sides of the IndexMap
                    // entry.
                    int at = path.IndexOf('@');
                    if (at > 0)
                    {
                        attribute = StringHelper.Substring(path, at);
                        path = StringHelper.Slice(path, 0, at);
                    }
                    if (!HasBracketPaths && path.EndsWith(@"]"))
                    {
                        HasBracketPaths = true;
                    }
                    if (path.IndexOf('[') > 0)
                    {
                        HasArrayPaths = true;
                        // IndexOf returns -1 when "[0]" is absent, so this holds unless the first
                        // "[0]" is the last three characters. "/a/b[0]/c" gives 4 < 6 and counts,
                        // "/a/b[0]" gives 4 < 4 and does not, and "/a/b[1]" gives -1 < 4 and
                        // counts.
                        if (path.IndexOf("[0]") < path.Length - 3)
                        {
                            HasZeroIndexPaths = true;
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
            // Captured before the base call pushes the new name, so CurrentPathKey holds the
            // parent path.
            childValuesEnabled = false;
            CurrentPathKey = PathBuffer.ToString();
            base.WriteStartElement(info, name, namespaceUri, isContainer);
            // Index bookkeeping runs only when Output.IsOpen() is true.
            if (!Output.IsOpen())
            {
                return;
            }

            try
            {
                // While the indexed path is longer than Output.RecordPath(), it is extended. Otherwise it
                // restarts as a copy of PathBuffer at depth 0.
                if (IndexBuffer.Length() > Output.RecordPath().Length)
                {
                    // "[n]" goes onto the parent segment only when three conditions hold: n from
                    // ElementStack.IndexAt(ElementStack.Depth() - 2) is above 0, the parent path is longer
                    // than Output.RecordPath(), and the parent is in SeenPaths. With n = 2 and name "c",
                    // "[2]/c" is appended.
                    if (ElementStack.IndexAt(ElementStack.Depth() - 2) > 0 && CurrentPathKey.Length > Output.RecordPath().Length && SeenPaths.ContainsKey(CurrentPathKey))
                    {
                        PushIndex(@"[" + ElementStack.IndexAt(ElementStack.Depth() - 2) + @"]/" + name);
                    }
                    else
                    {
                        PushIndex(@"/" + name);
                    }
                }
                else
                {
                    indexDepth = -1;
                    IndexBuffer.SetLength(0);
                    PushIndex(PathBuffer.ToString());
                }
                childValuesEnabled = true;
                WriteChildValues();
            }
            catch (Exception ex)
            {
                Error = ex;
            }
        }

        public override void WriteEndElement(string info, string name, string namespaceUri, bool isContainer)
        {
            if (Error != null)
            {
                return;
            }

            try
            {
                // The base handler runs first, then PopIndex trims IndexBuffer in step with
                // PopPath.
                base.WriteEndElement(info, name, namespaceUri, isContainer);
                PopIndex();
            }
            catch (Exception ex)
            {
                Error = ex;
            }
        }

        /// <summary>
        /// Writes out the attributes of the current node with array item indexes in their paths.
        /// </summary>
        protected internal override void WriteChildValues()
        {
            if (!childValuesEnabled)
            {
                return;
            }
            int count = ParseOptions.AttributeCount();
            for (int index = 0; index < count; index++)
            {
                string path;
                // Same rule as at start but with n from ElementStack.CurrentIndex(). With n = 3 and attribute
                // "id", the key is IndexBuffer plus "[3]@id"; otherwise it is IndexBuffer plus
                // "@id".
                if (ElementStack.CurrentIndex() > 0 && PathBuffer.Length() > Output.RecordPath().Length && SeenPaths.ContainsKey(PathBuffer.ToString()))
                {
                    path = IndexBuffer.ToString() + @"[" + ElementStack.CurrentIndex() + @"]@" + ParseOptions.AttributeName(index);
                }
                else
                {
                    path = IndexBuffer.ToString() + @"@" + ParseOptions.AttributeName(index);
                }
                WriteEntry(path, ParseOptions.AttributeName(index), ParseOptions.AttributeValue(index));
            }
        }

        /// <summary>
        /// Calls WriteValue( string, bool ) with vetos bypassed [false]
        /// </summary>
        protected internal override void WriteRawValue(string name)
        {
            WriteValue(name, false);
        }

        /// <summary>
        /// Outputs the captured text value of the current node under its indexed path.
        /// </summary>
        /// <param name = "name">The local name of the element</param>
        /// <param name = "bypass">The vetos flag</param>
        protected internal override void WriteValue(string name, bool bypass)
        {
            string path = IndexBuffer.ToString();
            // Steps in order: IndexMap translation, then an optional "[n]" key. Unless bypass is
            // set, it then tries the indexed configured key, then Output.SetColumn under AllowUpdate, then
            // the base method with bypass true, which writes only an exact configured element
            // path.
            if (HasZeroIndexPaths && IndexMap.ContainsKey(path))
            {
                path = IndexMap.Get(path);
            }
            if (HasBracketPaths)
            {
                // With n from ElementStack.CurrentIndex(), e.g. 2, the key "path[2]" is written when
                // configured. This does not return, so later branches may write the same value
                // again.
                string itemPath = path + @"[" + ElementStack.CurrentIndex() + @"]";
                if (Paths.ContainsKey(itemPath))
                {
                    Output.SetColumn(itemPath, (string)Paths.Get(itemPath), ValueSuppressed ? null : ValueBuffer.ToString());
                }
            }
            if (!bypass)
            {
                if (HasArrayPaths)
                {
                    if (Paths.ContainsKey(path))
                    {
                        Output.SetColumn(path, (string)Paths.Get(path), ValueSuppressed ? null : ValueBuffer.ToString());
                        // When the matched key contains '[', the plain element path is also tried
                        // through the base method.
                        if (path.IndexOf("[") > 0)
                        {
                            base.WriteValue(name, true);
                        }

                        return;
                    }
                }
                if (AllowUpdate && Output.IsOpen())
                {
                    Output.SetColumn(path, ValueSuppressed ? null : ValueBuffer.ToString());
                    return;
                }
                if (HasPaths)
                {
                    base.WriteValue(name, true);
                }
            }
        }

        /// <summary>
        /// Filters for certain values from attribute event and outputs it.
        /// </summary>
        /// <param name = "path">The current path</param>
        /// <param name = "name">The local name of the attribute</param>
        /// <param name = "value">The value of the attribute</param>
        protected internal override void WriteEntry(string path, string name, string value)
        {
            if (HasZeroIndexPaths && IndexMap.ContainsKey(path))
            {
                path = IndexMap.Get(path);
            }
            if (HasBracketPaths)
            {
                // The key is the part of the path before its last '@', then "[n]@" and the
                // attribute name. For n = 3 and name "id" that gives "/a/b[3]@id".
                string itemPath = StringHelper.Slice(path, 0, path.LastIndexOf('@')) + @"[" + ElementStack.CurrentIndex() + @"]@" + name;
                if (Paths.ContainsKey(itemPath))
                {
                    Output.SetColumn(itemPath, (string)Paths.Get(itemPath), value);
                }
            }
            if (HasArrayPaths)
            {
                if (Paths.ContainsKey(path))
                {
                    Output.SetColumn(path, (string)Paths.Get(path), value);
                    if (path.IndexOf("[") > 0)
                    {
                        // Also tries the unindexed attribute path, with bypass true so only an
                        // exact configured key is written.
                        base.WriteEntryValue(PathBuffer.ToString() + @"@" + name, name, value, true);
                    }

                    return;
                }
            }
            if (AllowUpdate && Output.IsOpen())
            {
                Output.SetColumn(path, value);
            }
            else
            {
                if (HasPaths)
                {
                    // With no indexed match and no AllowUpdate output, the plain attribute path is
                    // tried the same way.
                    base.WriteEntryValue(PathBuffer.ToString() + @"@" + name, name, value, true);
                }
            }
        }

        /// <summary>
        /// Saves and extends the current output path.
        /// </summary>
        /// <param name = "fragment">The fragment to add to the path</param>
        private void PushIndex(string fragment)
        {
            // Same scheme as PushPath, applied to IndexBuffer and indexStack.
            indexDepth++;
            indexStack[indexDepth] = IndexBuffer.Length();
            IndexBuffer.Append(fragment);
        }

        /// <summary>
        /// Restores the last output path.
        /// </summary>
        private void PopIndex()
        {
            if (indexDepth < 0)
            {
                return;
            }
            IndexBuffer.SetLength(indexStack[indexDepth]);
            indexDepth--;
        }
    }
}
