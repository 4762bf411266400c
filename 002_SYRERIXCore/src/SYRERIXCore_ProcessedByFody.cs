/*
THIS IS A GENERATED FILE - DO NOT MODIFY
*/
internal class SYRERIXCore_ProcessedByFody {
    /// <summary>
    /// Fody emits these constants, so edits are overwritten on the next build.
    /// </summary>
    internal const string FodyVersion = "6.5.1.0";
    internal const string PropertyChanged = "3.4.0.0";
}
