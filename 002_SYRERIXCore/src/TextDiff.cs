/*
 * Turns DiffPlex's character diff of two strings into an ordered list of runs. DiffCharacters
 * walks the diff blocks with a cursor into the original text. For each block it adds the unchanged
 * gap before it, then the block's removed and added runs, and after the loop it adds any unchanged
 * tail. Join puts a range of one-character pieces back into a string.
 */
using System.Collections.Generic;
using DiffPlex;
using DiffPlex.Chunkers;

namespace SYRERIX.Core
{
    public class TextDiffItem
    {
        public string Value { get; set; }
        public bool IsAdded { get; set; }
        public bool IsRemoved { get; set; }
    }

    public static class TextDiff
    {
        /// <summary>
        /// The character differences from original to changed, in order: unchanged, removed and
        /// added runs.
        /// </summary>
        public static List<TextDiffItem> DiffCharacters(string original, string changed)
        {
            // Null becomes empty text, and the two false flags keep whitespace and case
            // differences, so every changed character shows.
            var result = Differ.Instance.CreateDiffs(original ?? "", changed ?? "", false, false, CharacterChunker.Instance);
            var items = new List<TextDiffItem>();
            int position = 0;
            foreach (var block in result.DiffBlocks)
            {
                if (block.DeleteStartA > position)
                {
                    items.Add(new TextDiffItem { Value = Join(result.PiecesOld, position, block.DeleteStartA - position) });
                }
                if (block.DeleteCountA > 0)
                {
                    items.Add(new TextDiffItem { Value = Join(result.PiecesOld, block.DeleteStartA, block.DeleteCountA), IsRemoved = true });
                }
                if (block.InsertCountB > 0)
                {
                    items.Add(new TextDiffItem { Value = Join(result.PiecesNew, block.InsertStartB, block.InsertCountB), IsAdded = true });
                }
                // For original "cat" and changed "cut", one block removes 'a' at 1 and inserts
                // 'u', giving "c", removed "a" and added "u". The cursor then moves to 2, and the
                // tail adds "t".
                position = block.DeleteStartA + block.DeleteCountA;
            }
            if (position < result.PiecesOld.Count)
            {
                items.Add(new TextDiffItem { Value = Join(result.PiecesOld, position, result.PiecesOld.Count - position) });
            }
            return items;
        }

        private static string Join(IReadOnlyList<string> pieces, int start, int count)
        {
            var text = new System.Text.StringBuilder();
            for (int i = start; i < start + count; i++) text.Append(pieces[i]);
            return text.ToString();
        }
    }
}
