/*
 * Outcome codes for an Instagram post attempt; RESULT_OK takes the implicit 0 and the next four
 * take 1 through 4.
 */
using UnityEngine;

namespace INoty.MobileGalleryPicker
{
    public enum InstagramPostResult
    {
        RESULT_OK,
        NO_APPLICATION_INSTALLED,
        USER_CANCELLED,
        SYSTEM_VERSION_ERROR,
        INTERNAL_EXCEPTION,
    }
}
