/*
 * Uploads a local file to S3 through the client held by Teltatro, either with one PutObject call
 * or with the three-step multipart sequence: initiate, upload parts, complete. Request details
 * come from BradenoS3PutObjectRequest and BradenoS3PutObjectMultipartRequest. Failures are
 * rethrown as SelteRaSvcException; a failed multipart upload is aborted first.
 */
using System;
using System.Collections.Generic;


using SelteRa;
using Amazon.S3.IO;

using Amazon.S3;
using Amazon.S3.Model;

namespace SelteRa
{
    /// <summary>
    /// class for create S3 path and file ( create folder and upload file )
    /// </summary>
    public class BradenoS3PutObject
    {

        #region

        // Teltatro Class Object

        private Teltatro _s3 = null;

        /// <summary>
        /// BradenoS3PutObject constructor
        /// </summary>
        /// <param name="s3">Teltatro</param>
        public BradenoS3PutObject(Teltatro s3)
        {
            // All uploads share this instance's client.
            _s3 = s3;

        }

        /// <summary>
        /// create Single object 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public void PutObjectSingle(BradenoS3PutObjectRequest request)
        {
            try
            {
                // FilePath set by BradenoS3PutObjectRequest is uploaded as one object.
                _s3.Client.PutObject(new PutObjectRequest { BucketName = request.BucketName, Key = request.Key, FilePath = request.FilePath });


            }

            // API ERROR  
            catch (Amazon.S3.AmazonS3Exception e)
            {

                // S3 service errors are wrapped as they are; any other exception is rebuilt as an
                // AmazonS3Exception from its inner exception when there is one.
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
        /// create multi part object 
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public void PutObjectMultiPart(BradenoS3PutObjectMultipartRequest request)
        {

            // Each part response is kept so its ETag can be sent at completion. Initiation runs
            // before the try block, so a failure there propagates unwrapped and has no upload to
            // abort.
            List<UploadPartResponse> uploadResponses = new List<UploadPartResponse>();


            // Step 1: build and Initiate a multipart upload
            InitiateMultipartUploadResponse initResponse =
                        _s3.Client.InitiateMultipartUpload(new InitiateMultipartUploadRequest { BucketName = request.BucketName, Key = request.Key });

            long contentLength = request.Size;
            long partSize = request.PartSize;

            try
            {
                // Step 2: upload each part.
                long filePosition = 0;
                // Parts are numbered from 1 and start PartSize bytes apart until the position
                // reaches Size. For example, Size 25 MB and PartSize 10 MB give parts 1 to 3 at
                // offsets 0, 10 and 20 MB. A Size of 0 sends no parts. PartSize must be greater
                // than zero for the position to advance.
                for (int partNumber = 1; filePosition < contentLength; partNumber++)
                {
                    UploadPartRequest uploadRequest = new UploadPartRequest
                    {
                        BucketName = request.BucketName,
                        Key = request.Key,
                        UploadId = initResponse.UploadId,
                        PartNumber = partNumber,
                        PartSize = partSize,
                        FilePosition = filePosition, 
                        FilePath = request.FilePath
                    };

                    uploadResponses.Add(_s3.Client.UploadPart(uploadRequest));
                    filePosition += partSize;   // next upload position
                }

                // Step 3: complete.
                CompleteMultipartUploadRequest completeRequest = new CompleteMultipartUploadRequest
                {
                    BucketName = request.BucketName,
                    Key = request.Key,
                    UploadId = initResponse.UploadId,

                };
                // Completion needs each part number paired with its ETag to assemble the object.
                completeRequest.AddPartETags(uploadResponses);

                _s3.Client.CompleteMultipartUpload(completeRequest);
            }
            catch (Exception e)
            {
                AbortMultipartUploadRequest abortMPURequest = new AbortMultipartUploadRequest
                {
                    BucketName = request.BucketName,
                    Key = request.Key,
                    UploadId = initResponse.UploadId
                };
                // Aborting discards the parts already stored under this upload id. If the abort
                // call itself throws, that exception replaces the wrapped one.
                _s3.Client.AbortMultipartUpload(abortMPURequest);
                AmazonS3Exception ae = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);

                throw new SelteRaSvcException(ae.Message, ae);

            }
        }
    }
}
#endregion
