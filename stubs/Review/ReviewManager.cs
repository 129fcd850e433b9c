// Stand-in for Google Play's in-app review (not available here). There is no store: the flows complete
// without error and the review dialog is only logged.
using UnityEngine;

namespace Google.Play.Review
{
    public enum ReviewErrorCode
    {
        NoError,
        ErrorRequestingFlow,
        ErrorLaunchingFlow
    }

    public class PlayReviewInfo
    {
    }

    // Completes on a later frame.
    public class PlayAsyncOperation<T> : CustomYieldInstruction
    {
        readonly int frame = Host.frameCount;
        readonly T result;

        internal PlayAsyncOperation(T result) => this.result = result;

        public ReviewErrorCode Error => ReviewErrorCode.NoError;

        public override bool keepWaiting => Host.frameCount <= frame;

        public T GetResult() => result;
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo> RequestReviewFlow() => new PlayAsyncOperation<PlayReviewInfo>(new PlayReviewInfo());

        public PlayAsyncOperation<PlayReviewInfo> LaunchReviewFlow(PlayReviewInfo info)
        {
            Debug.Log("Review dialog shown");
            return new PlayAsyncOperation<PlayReviewInfo>(info);
        }
    }
}
