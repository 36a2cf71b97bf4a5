/*
 * Fills two string dictionaries from a text file, reading it line by line and tracking which
 * section header was seen last. The section changes at any line that contains "[general]" or
 * "[index]" in any letter case. After that, each line holding an '=' is stored as a key and value
 * in that section's dictionary. Lines that come before any header are read and dropped. Both
 * dictionaries are exposed as data-contract members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Alphaleonis.Win32.Filesystem;

namespace Capture.Core.Data.External
{
    /// <summary>
    /// Class Ini.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Ini
    {
        /// <summary>
        /// The _path
        /// </summary>
        private string _path = "";
        /// <summary>
        /// The _general
        /// </summary>
        private Dictionary<string, string> _general = new Dictionary<string, string>();
        /// <summary>
        /// The _index
        /// </summary>
        private Dictionary<string, string> _index = new Dictionary<string, string>();

        /// <summary>
        /// Enum Sections
        /// </summary>
        private enum Sections
        {
            /// <summary>
            /// This is the starting state, so lines read before either header match no branch and
            /// are ignored.
            /// </summary>
            NotSet,
            General,
            Index
        }

        /// <summary>
        /// Gets or sets the general.
        /// </summary>
        /// <value>The general.</value>
        [DataMember]
        public Dictionary<string, string> General
        {
            get { return _general; }
            // This replaces the whole dictionary, whereas the constructor writes into the backing
            // field directly.
            set { _general = value; }
        }

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        [DataMember]
        public Dictionary<string, string> Index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Ini"/> class.
        /// </summary>
        /// <param name="fileInfo">The file information.</param>
        public Ini(Alphaleonis.Win32.Filesystem.FileInfo fileInfo)
        {
            // The using block disposes the reader and the stream opened by OpenRead, even when a
            // line fails to parse; any error from opening the file propagates out of the
            // constructor.
            using (var sr = new StreamReader(fileInfo.OpenRead()))
            {
                string input = "";
                Sections currentSection = Sections.NotSet;
                while ((input = sr.ReadLine()) != null)
                {
                    // Only truly empty lines are skipped. A whitespace-only line falls through,
                    // but it has no '=' so it is dropped.
                    if (string.IsNullOrEmpty(input))
                    {
                        continue;
                    }

                    // Headers are tested before the section branches, so a value line that
                    // contains "[General]" anywhere, such as "a=[general]", switches the section
                    // instead of being stored.
                    if (input.ToLower().Contains("[general]"))
                    {
                        currentSection = Sections.General;
                    }
                    else if (input.ToLower().Contains("[index]"))
                    {
                        currentSection = Sections.Index;
                    }
                    else if (currentSection == Sections.General)
                    {
                        // The line is split on every '=', and only the first two parts are kept.
                        // For example, "a=b=c" stores key "a" with value "b". Keys and values are
                        // not trimmed, so "k = v" stores "k " and " v". A repeated key overwrites
                        // the earlier one.
                        var splitString = input.Split(new char[] { '=' });
                        if (splitString.Length > 1)
                            _general[splitString[0]] = splitString[1];
                    }
                    else if (currentSection == Sections.Index)
                    {
                        var splitString = input.Split(new char[] { '=' });
                        if (splitString.Length > 1)
                            _index[splitString[0]] = splitString[1];
                    }
                    
                   
                }
            }
        }
    }
}
