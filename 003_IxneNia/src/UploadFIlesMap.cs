/*
 * One upload entry: local path, key under the target prefix, and size in bytes.
 */
using System;

namespace IxneNia {
    public class UploadFIlesMap {
        public String FromUploadFile { get; set; }
        public String ToS3ObjectKey { get; set; }
        public long Size { get; set; }
    }
}
