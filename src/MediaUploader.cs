/*
 * Uploads media to Twitter.
 * The video API is used automatically when uploading a video.
 */
namespace CodeBuilders
{
    using CodeBuilders;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;




    class MediaUploader : TwitterOperationBase, IApiProcedure, IResponseListener {

        private string boundary = "";
        private bool collectMediaIds = false;
        private StringCollection<string> mediaIds = null;

        internal HttpRequestSender sender ;

        public void Execute(IProcedureContext context) {
            Context = context;
            mediaIds = new StringCollection<string>();
            collectMediaIds = true;
            StringCollection<string> files = new StringCollection<string>();
            sender = new HttpRequestSender(Context.Ci());
            // ---------------------
            // Iterate the files.
            // ---------------------
            for (int index = 0; index < Context.CH("MediaFilePath"); index++) {
                files.Add(Context.nw("MediaFilePath", index));
            }
            ValidateFiles(files);
            for (int index = 0; index < files.Size(); index++) {
                string path = files.ItemAt(index);
                MediaFile file = new MediaFile(path);
                if (StringUtil.EqualsIgnoreCase("mp4",GetMediaType(file.Name(), true))) {
                    UploadVideo(file);
                } else {
                    UploadImage(file);
                }
            }
            // --------------------------
            // Post the Media Items if any...
            // --------------------------
            Context.CA().qX("*");
            for (int index = 0; index < mediaIds.Size(); index++) {
                Context.CA().mm("MediaId#" + (index + 1), mediaIds.ItemAt(index));
            }
            Context.qv();
        }

        private void UploadImage(MediaFile file) {
            string imageBoundary = StringUtil.Format("{0}", "XUlPV_AtI1-uGU0dtt-ebGl0zL9pZudYnaI8t6v");
            // Process the file itself.
            ByteStream body = new ByteStream();
            FileReader reader = null;
            byte[] content = new byte[(int) file.Length()];
                
            try {
                reader = new FileReader(file);
                reader.Read(content);
            }
            catch (FileNotFoundException)
            {
                throw ApiErrorFactory.Create("500", "File not found.");
            }
            catch (IOException)
            {
                throw ApiErrorFactory.Create("500", "Could not read the file.");
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            string header = StringUtil.Format("\r\n--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; \r\nContent-Type: {2}\r\n\r\n",
                imageBoundary, "media", "application/octet-stream");
            string footer = "\r\n--" + imageBoundary + "--\r\n";
            byte[] headerBytes = System.Text.Encoding.UTF8.GetBytes(header);
            byte[] footerBytes = System.Text.Encoding.UTF8.GetBytes(footer);
            body.Write(headerBytes, 0, headerBytes.Length);
            body.Write(content, 0, content.Length);
            body.Write(footerBytes, 0, footerBytes.Length);
            byte[] bodyBytes = body.ToArray();

            sender.SetBodyBytes(bodyBytes);
            sender.SetOption("ContentType", "multipart/form-data; boundary = " + imageBoundary);

            PostMedia(sender);
        }

        // Design is: "INIT", then a series of 2 MB "APPEND" blocks, followed by a "FINALIZE" block.
        private static string CommandInit = "INIT";
        private static string CommandAppend = "APPEND";
        private static string CommandFinalize = "FINALIZE";

        private void UploadVideo(MediaFile file) {
            boundary = StringUtil.Format("{0}", "XUlPV_AtI1-uGU0dtt-ebGl0zL9pZudYnaI8t6v");
            string fileName = file.Name();
            // Process the file itself.
            ByteStream body = new ByteStream();
            FileReader reader = null;
            byte[] content = new byte[(int) file.Length()];
            long totalBytes = content.Length;
            if (totalBytes > maxVideoSize) {
                throw ApiErrorFactory.Create("500", "Video file can't be longer than: " + (maxVideoSize / 1048576) + "MBytes");
            }
            try {
                reader = new FileReader(file);
            }
            catch (FileNotFoundException)
            {
                throw ApiErrorFactory.Create("500", "File not found.");
            }
            string mediaType = GetMediaType(file.Name(), false);

            // -----------------------
            // INIT Video Chunk
            // -----------------------
            ResultItem item = Context.qy();
            StringUtil.CopyValues(Context.Ci(), item, false);
            this.requestParameters = new PathMap();
            this.requestParameters.Set("command", CommandInit);
            this.requestParameters.Set("media_type", mediaType);
            this.requestParameters.Set("total_bytes", ""+totalBytes);
            PostMedia(sender);
            int segmentIndex = 0;
            int offset = 0;
            int bytesRead = 0;
            string mediaId = mediaIds.ItemAt(0);
            offset += bytesRead;
            long bufferSize = chunkSize;
            if ((totalBytes - (offset)) <= chunkSize) {
                bufferSize = totalBytes;
            } 
            byte[] chunk = new byte[(int) bufferSize];

            try {

                while ((bytesRead = reader.Read(chunk)) > 0 ) {
                    // Process the file itself.
                    body = new ByteStream();
                    this.requestParameters = new PathMap();
                    collectMediaIds = false;
                    string header =  StringUtil.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"",
                    boundary, "command");
                    header += StringUtil.Format("\r\n\r\nAPPEND\r\n--{0}\r\nContent-Disposition: form-data; name=\"{1}\"",
                        boundary, "media_id");
                    header += StringUtil.Format("\r\n\r\n{0}\r\n--{1}\r\nContent-Disposition: form-data; name=\"{2}\"",
                        mediaId, boundary, "segment_index");
                    header += StringUtil.Format("\r\n\r\n{0}\r\n--{1}\r\nContent-Disposition: form-data; name=\"{2}\"; filename=\"{3}\"; \r\nContent-Type: {4}\r\n\r\n",
                        "" + segmentIndex, boundary, "media", fileName, "application/octet-stream");
                    string footer = "\r\n--" + boundary + "--\r\n";
                    byte[] headerBytes = System.Text.Encoding.UTF8.GetBytes(header);
                    byte[] footerBytes = System.Text.Encoding.UTF8.GetBytes(footer);
                    body.Write(headerBytes, 0, headerBytes.Length);
                    body.Write(chunk, 0, bytesRead);
                    body.Write(footerBytes, 0, footerBytes.Length);
                    byte[] bodyBytes = body.ToArray();

                    sender.SetBodyBytes(bodyBytes);
                    sender.SetOption("ContentType", "multipart/form-data; boundary = " + boundary);

                    // Blank out video bytes to avoid mangling
                    chunk = new byte[(int) bufferSize];
                    segmentIndex++;
                    PostMedia(sender);
                } 
            } catch (Exception ex) {
                throw new ConnectorException(StringUtil.GetErrorMessage(ex));
            } finally {
                reader.Close();
            }

            // -----------------------
            // Complete Video Chunk
            // -----------------------
            sender.SetBodyBytes(null);
            sender.SetOption("ContentType", null);
            this.requestParameters = new PathMap();
            this.requestParameters.Set("command", CommandFinalize);
            this.requestParameters.Set("media_id", mediaId);
            collectMediaIds = false;
            PostMedia(sender);
        }

        private string uploadBaseUrl = "https://upload.twitter.com/1.1/";
        private readonly int maxVideoSize = 15728640;
        private readonly int chunkSize = 2097152;
        private PathMap requestParameters = new PathMap();

        private void PostMedia(HttpRequestSender request) {

            try {
                
                String url = this.uploadBaseUrl + "media/upload.json";

                InitializeAuthentication();
                this.SendRequest(request, "POST", url, this.requestParameters);

                GetPagedResults(request.GetResponseText(), "/json", this);

            } catch (Exception ex) {
                throw new ConnectorException(StringUtil.GetErrorMessage(ex));
            }

        }

        public string GetDescription() {
            string result = null;
            return result;
        }

        public void MapRow(IProcedureContext context) {
            if(collectMediaIds) {
                ResultItem item = context.CA();
                mediaIds.Add(item.qk("media_id_string"));
            }
        }

        public void Finish(ItemList<ApiResponse> items) {
        }

        private string GetMediaType(string fileName, bool extensionOnly) {
            String extension = "";
            int dotIndex = fileName.LastIndexOf('.');
            if (dotIndex > 0) {
                extension = StringHelper.Substring(fileName, dotIndex + 1);
            }
            if(extensionOnly) {
                return extension;
            } else {
                String[] formats = new String[5]{"mp4","JPG","PNG","GIF","WEBP"};
                for (int index = 0; index < formats.Length; index++) {
                    if (StringUtil.EqualsIgnoreCase(extension,"mp4") ) {
                        return "video/mp4";
                    }
                }
                return "image/" + extension;
            }
        }

        private bool IsSupportedFormat(String fileName) {
            String extension = "";
            int dotIndex = fileName.LastIndexOf('.');
            if (dotIndex > 0) {
                extension = StringHelper.Substring(fileName, dotIndex + 1);
            }
            String[] formats = new String[5]{"JPG","PNG","GIF","WEBP", "mp4"};
            for (int index = 0; index < formats.Length; index++) {
                if (StringUtil.EqualsIgnoreCase(formats[index], extension) ) {
                    return true;
                }
            }
            return false;
        }

        private void ValidateFiles(StringCollection<string> files) {
            if (files.Size() == 1) {
                if(!IsSupportedFormat(files.ItemAt(0) ) ) {
                    throw ApiErrorFactory.Create("500", "Only JPG, PNG, GIF, WEBP, MP4 format are supported!");
                }
            } else if(files.Size() > 1) {
                if ( files.Size() > 4 ) {
                    throw ApiErrorFactory.Create("500", "Provide up to four images or only one video!");
                }
                String extension = "";
                for (int index = 0; index < files.Size(); index++) {
                    if(!IsSupportedFormat(files.ItemAt(index))) {
                        throw ApiErrorFactory.Create("500", "Only JPG, PNG, GIF, WEBP, MP4 format are supported!");
                    } 
                    extension = GetMediaType(files.ItemAt(index), true);
                    if(StringUtil.EqualsIgnoreCase(extension,"mp4") || StringUtil.EqualsIgnoreCase(extension,"GIF")) {
                        throw ApiErrorFactory.Create("500", "You may include up to 4 photos or 1 animated GIF or 1 video in a Tweet!" );
                    } 
                }
            }
        }
    }
}
