/*
 * Describes the shape of a videos list reply for Json.NET: ListResponse holds the items array, and
 * each Video carries the snippet, content details, statistics and status parts that YouTube reads.
 */
using System;

namespace Quavitix.YouTube
{
    class Video
    {
        public enum UploadStatus
        {
            /// <summary>
            /// unknown comes first, so it is the value 0 a status field keeps when the JSON leaves
            /// it out.
            /// </summary>
            unknown,
            deleted,
            failed,
            processed,
            rejected,
            uploaded
        }

        public enum PrivacyStatus
        {
            unknown,
            /// <summary>
            /// The @ prefix lets the keywords private and public serve as member names matching the
            /// API's strings.
            /// </summary>
            @private,
            @public,
            unlisted
        }

        public class ListResponse
        {
            public Video[] items;
        }

        public string id;
        public Snippet snippet;         // General video info e.g. title, description
        public ContentDetails contentDetails;
        public Statistics statistics;

        public Status status;           // Whether and how a video is publicly viewable.

        public class Snippet
        {
            public string title;
            public string description;

            public class Thumbnails
            {
                public class ThumbnailDetails
                {
                    public string url;
                }

                public ThumbnailDetails @default;
            }

            public Thumbnails thumbnails;
            /// <summary>
            /// MinValue stays in place when the reply has no publishedAt.
            /// </summary>
            public DateTime publishedAt = DateTime.MinValue;
        }

        public class ContentDetails
        {
            public string duration;
        }

        public class Statistics
        {
            public ulong likeCount;
            public ulong dislikeCount;
        }

        public class Status
        {
            public UploadStatus uploadStatus;
            public string rejectionReason;
            public PrivacyStatus privacyStatus;
            public bool embeddable = true;
        }
    }
}
