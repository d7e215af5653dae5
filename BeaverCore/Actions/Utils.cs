namespace BeaverCore.Actions
{
    public static class Utils
    {
        private static readonly string[] LoadTypes = { "P", "QA", "QB", "QC", "QD", "QE", "QF", "QG", "QH", "S", "W" };

        /// <summary>
        /// The position of a load-case type in the factor lists (P, A..H, S, W, X); throws for any
        /// other name.
        /// </summary>
        public static int LoadTypeIndex(string loadType)
        {
            int index = Array.IndexOf(LoadTypes, loadType);
            if (index < 0)
                throw new ArgumentException($"Unknown load-case type '{loadType}'.");
            return index;
        }

        /// <summary>
        /// The load-duration classes of EC5 table 2.1, shortest last.
        /// </summary>
        public static readonly string[] Durations = { "perm", "long", "medium", "short", "inst" };
    }
}
