/*
 * Change-tracking bit flags: Compare is 1, DetectChangable is 2, and All combines both into 3.
 */
using System;

namespace Garvanex.Infrastructure.Bindings {
    [Flags]
    public enum TrackChangesDetectionOptions {
        None = 0,
        Compare = 1 << 0,
        DetectChangable = 1 << 1,
        All = Compare | DetectChangable
    }
}
