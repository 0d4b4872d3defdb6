/*
 * Counts and sizes the S3 objects or folders under a bucket and prefix, and can also build a
 * metadata list for them. The public GetInfo picks one of two paths. The first is a paged
 * ListObjects scan in the private GetInfo. The second is a recursive S3DirectoryInfo walk in
 * GetInfoFolder, used for folder targets with the "number" counter or a requested list. Both paths
 * reset _count and _size and then write their totals there, which Count and Size return. Any
 * failure reaches the caller as a SelteRaSvcException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Amazon.S3;
using Amazon.S3.Model;

using SelteRa;
using System.IO;
using Amazon.S3.IO;

namespace SelteRa
{
    /// <summary>
    /// Results are only valid after GetInfo has run, because Count, Size and List just return what
    /// the last call stored.
    /// </summary>
    public class BradenoS3ObjectListGetInfo : IAwsS3GetInfo, IDisposable
    {

        // region : private member valiable
        private long _count = 0;
        private long _size = 0;
        private List<AwsS3MetaDataInfo> _list = null;
        private string _bucket;
        private string _prefix;
        /// <summary>
        /// When true, GetInfo replaces _list with a fresh list of metadata entries. When false,
        /// _list keeps whatever it held before.
        /// </summary>
        private bool _flgList;
        private Teltatro _s3 = null;
        /// <summary>
        /// The code only compares this against "folder"; any other value takes the object branches.
        /// </summary>
        private string _type;
        /// <summary>
        /// The code compares this against "size" and "number"; other values fall into the
        /// non-"size" or non-"number" branches.
        /// </summary>
        private string _countertype;

        // region : constructur, destructor

        public BradenoS3ObjectListGetInfo(Teltatro s3, string bucket, string prefix , string type,  bool flgList,string countertype)
        {

            this._bucket = bucket;
            this._prefix = prefix;
            _s3 = s3;
            _flgList = flgList;
            _type = type;
            _countertype = countertype;

        }


        ~BradenoS3ObjectListGetInfo()
        {
            if (_list != null) { _list.Clear(); }

        }

        public void Dispose()
        {
            if (_list != null) { _list.Clear(); }
        }

        // region : parameter 
        public long Count { get { return this._count; } }

        public long Size { get { return this._size; } }
        /// <summary>
        /// get all objects for all object metadata list
        /// </summary>
        /// <returns>List<AwsS3MetaDataInfo></returns>
        /// <exception cref="SelteRaSvcException"></exception>

        public List<AwsS3MetaDataInfo> List
        {
            get
            {
                // This is null until a GetInfo call runs with the list flag set.
                return this._list;
            }
        }

        // region : public method

        /// <summary>
        /// get size for target 
        /// </summary>
        /// <param name="flgList">flg list create</param>
        /// <returns> size for unit used argument</returns>
        /// <returns>List<AwsS3MetaDataInfo></returns>
        /// <exception cref="SelteRaSvcException"></exception>
        private long GetInfo(bool flgList = false)
        {
            ListObjectsResponse response;
            this._count = 0;
            this._size = 0;

            // The list is only recreated in list mode, so without it List still returns the
            // previous call's entries.
            if (flgList) { this._list = new List<AwsS3MetaDataInfo>(); }

            ListObjectsRequest request = new ListObjectsRequest
            {
                BucketName = _bucket,
                Prefix = _prefix
            };

            try
            {
                do
                {
                    // Each call returns one page of keys; the loop follows Marker until
                    // IsTruncated is false.
                    response = _s3.Client.ListObjects(request);
                    var wkS3Objects = response.S3Objects;
                    // In folder mode only keys ending in "/" are counted, but the size adds up
                    // every object on the page.
                    if (_type == "folder")
                    {
                        // type is folder 
                        wkS3Objects = response.S3Objects.Where(o => o.Key.EndsWith("/")).ToList();
                        // For example, a page holding "a/", "a/x" (10 bytes), "a/b/" and "a/b/y"
                        // (5 bytes) gives count 2 and size 15.
                        _count += wkS3Objects.Count();
                        _size += response.S3Objects.Sum(o => o.Size);
                    }
                    else 
                    {
                        // type is object
                        // target object count only
                        if (_countertype == "size") {
                            // t_size <s3://bucketname/abc/def> => <s3://bucketname/> let is object size   
                            wkS3Objects = wkS3Objects.Where(o => o.Key == _prefix).ToList();
                        } else {
                            // count <s3://bucketname/abc/def> => s3://bucketname/abc/def/*.* is count  :)

                            wkS3Objects = wkS3Objects.Where(o => !o.Key.EndsWith("/")).ToList();
                        }

                        // In object mode count and size come from the filtered keys only. With
                        // "size", for prefix "abc/def" only the key exactly "abc/def" is kept.
                        // Otherwise every key not ending in "/" is kept.
                        _count += wkS3Objects.Count();
                        _size += wkS3Objects.Sum(o => o.Size);
                    }


                    // Folder-marker entries get a size equal to the sum of the keys on the current
                    // page that start with that folder key; other entries keep their own size.
                    if (flgList)
                    {

                        // get meta data list

                        _list.AddRange(wkS3Objects.Select(o => new AwsS3MetaDataInfo
                        {  // set meta data
                            Key = o.Key,
                            Size = o.Key.EndsWith("/")? response.S3Objects.Where(sub =>sub.Key.StartsWith(o.Key)).Sum(sub => sub.Size):o.Size,
                            Owner = o.Owner.ToString(),
                            LastModified = o.LastModified,
                            Tag = o.ETag
                        }
                              ).ToList());

                    }

                    // Passing NextMarker into the same request object makes the next ListObjects
                    // call continue after the last page.
                    request.Marker = response.NextMarker;
                }
                while (response.IsTruncated);

                // The return value is the count; the size is only reachable through Size.
                return this._count;
            }
            // S3 API Error 
            catch (Amazon.S3.AmazonS3Exception e)
            {

                throw new SelteRaSvcException(e.Message, e);

                // API ERROR or internal Exception

            }
            catch (Exception e)
            {
                // Non-S3 errors are wrapped in an AmazonS3Exception, using the inner exception
                // when there is one, so callers always get an SelteRaSvcException.
                Amazon.S3.AmazonS3Exception ae = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);

                throw new SelteRaSvcException(ae.Message, ae);


            }

        }
        /// <summary>
        /// Routing rule: type "folder" with counter "number", or with the list flag set, goes to
        /// the directory walk. Everything else, such as folder with "size" and no list, goes to the
        /// paged scan.
        /// </summary>
        public long GetInfo()
        {
            long wkCount = 0;

            if ( _type == "folder" && (_countertype == "number" || _flgList ==true ))
            {
                // type is folder and number counter or target list true
                // create folder list
                wkCount = GetInfoFolder();

            }
            else
            {
                wkCount = GetInfo(this._flgList);
            }
            return wkCount;
        }

        //
        // get folder's list
        //
        private long GetInfoFolder()
        {
            this._count = 0;
            this._size = 0;

            // S3DirectoryInfo takes folder paths with backslash separators, so "abc/def/" becomes
            // "abc\def\".
            string wkPath = _prefix.Replace('/', '\\');

            long wkCount = 0;
            long wkSize = 0;

            try
            {
                S3DirectoryInfo target = new S3DirectoryInfo(_s3.Client,_bucket, wkPath);

                // Only list mode tracks sizes. The count-only overload never touches wkSize, so
                // Size reads 0 in that case.
                if (_flgList)
                {
                    _list = new List<AwsS3MetaDataInfo>();
                    // Adds one entry for each subfolder, then the target folder itself last.
                    countDirectories(target, ref wkCount, ref wkSize);

                }
                else
                {
                    countDirectories(target, ref wkCount);

                }
                _count = wkCount;
                _size = wkSize;

                return this._count;
            }

            // API ERROR  
            catch (Amazon.S3.AmazonS3Exception e)
            {

                throw new SelteRaSvcException(e.Message, e);

                // API ERROR or internal Exception

            }
            catch (Exception e)
            {
                Amazon.S3.AmazonS3Exception ae = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);

                throw new SelteRaSvcException(ae.Message, ae);


            }

        }

        /// <summary>
        /// sub function for countDirector count number only
        /// </summary>
        /// <param name="directory">S3DirectoryInfo</param>
        /// <param name="count">long(ref)</param>
        private void countDirectories(S3DirectoryInfo directory, ref long count)
        {
            // The count covers subfolders at every depth, not the target itself. For example, a
            // target with A (which holds A1) and B gives 2 + 1 = 3.
            count = 0;

            var wkDirectories = directory.GetDirectories();
            if (wkDirectories != null)
            {
                count = wkDirectories.Count();
                long wkSubCount = 0;
                foreach (var wkdir in wkDirectories)
                {
                    // The callee resets wkSubCount to zero first, so reusing it across siblings
                    // does not carry totals over.
                    countDirectories(wkdir, ref wkSubCount);
                    count += wkSubCount;

                }
            }
        }

        /// <summary>
        /// sub function for countDirector count number and size
        /// </summary>
        /// <param name="directory">S3DirectoryInfo</param>
        /// <param name="count">long(ref)</param>
        private void countDirectories(S3DirectoryInfo directory, ref long count, ref long size)
        {
            // Each folder's size is the bytes of its own files plus the totals of every folder
            // below it, and the count is counted the same way as in the overload above.
            var wkDirectories = directory.GetDirectories();

            count = 0;
            size = 0;

            var wkFiles = directory.GetFiles("*", SearchOption.TopDirectoryOnly).ToList();

            // Using TopDirectoryOnly means each file is added once, at its own level, as the
            // recursion climbs back up.
            size = wkFiles.Sum(o => o.Length);

            if (wkDirectories != null)
            {
                count = wkDirectories.Count();
                long wkSubCount = 0;
                long wkSubSize = 0;

                foreach (var wkdir in wkDirectories)
                {
                    countDirectories(wkdir, ref wkSubCount, ref wkSubSize);
                    count += wkSubCount;
                    size += wkSubSize;

                }
                // The entry is added after all children return, so deeper folders enter the list
                // before their parents. The target comes last.
                addListForFolder( directory, size);
            }
        }


        private void addListForFolder(S3DirectoryInfo directory, long size)
        {
            // The guard keeps entries out when listing is off; countDirectories with size is only
            // called in list mode anyway.
            if (!_flgList) { return; }


            //  key ex :  prefix/foldername/ ( not S3DirectoryInfo.FullName =("bucket:¥¥prefix¥¥foldername¥¥")

            string DriveRoot = _bucket + ":" + @"\" ;
            AwsS3MetaDataInfo folderInfo = new AwsS3MetaDataInfo();
            // Cutting the drive root and swapping separators gives the same "prefix/folder/" form
            // as keys from the paged scan. Owner and Tag stay unset for folder entries.
            folderInfo.Key = directory.FullName.Substring(DriveRoot.Length).Replace('\\', '/');
            folderInfo.LastModified = directory.LastWriteTime;
            folderInfo.Size = size;
            _list.Add(folderInfo);

        }


    }
}
