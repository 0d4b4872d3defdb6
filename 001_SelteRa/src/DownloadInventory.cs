/*
 * Holds the local folder and file paths, plus the parsed manifest, gathered while S3 inventory
 * files are downloaded and then decompressed. The constructor creates both file-path lists empty
 * so callers can add to them without null checks. The finalizer clears them.
 */
using System.Collections.Generic;

namespace SelteRa
{
    public class DownloadInventory
    {

        public string DownloadManifestFolderPath { get; set; }  // root folder
        public string DownloadManifestFilePath { get; set; }    // manifest file path 
        public string DownloadInventoryFolderPath { get; set; } // inventory target folder path

        public List<string> ListDownloadInventoryFilePath { get; set; } // download inventory file list

        public BradenoS3InventoryManifest Manifest { get; set; }     // manifest list

        public string DecompressFolderPath { get; set; }            // decompress target folder
        public List<string> ListDecompressInventoryFilePath { get; set; } // decompress inventory file list

        public DownloadInventory()
        {
            this.ListDownloadInventoryFilePath = new List<string>();
            this.ListDecompressInventoryFilePath = new List<string>();

        }
        ~DownloadInventory()
        {
            if (this.ListDownloadInventoryFilePath != null) { this.ListDownloadInventoryFilePath.Clear(); }
            if (this.ListDecompressInventoryFilePath != null) { this.ListDecompressInventoryFilePath.Clear(); }
        }
    }
}
