

/// <summary>
/// 기원 명칭.
/// </summary>
public enum Type_Origin_Name
{
    /// <summary>
    /// None is 0; the names take 1 to 33, the temple takes 34 and Max is 35.
    /// </summary>
    None,
    Nariha,                             // 나리하.
    Rihach,                             // 리하츠.
    Churiha,                            // 츄리하.
    Pchuha,                             // 쀼하.
    Yalos,                              // 얄로스.
    Bahatoo,                            // 바하투.
    Tutuha,                             // 투투하.
    Tihamu,                             // 티하무.
    Tihiha,                             // 티히하.
    Tuntui,                             // 튼튼이.
    Zalocal,                            // 잘로칼.
    Taimamu,                            // 타이마무.
    Loyhamu,                            // 로이하무.
    Zoorika,                            // 주리카.
    Jaladass,                           // 잘라닷.
    Caymoo,                             // 카이무.
    Yataha,                             // 야타하.
    Toosaha,                            // 투사하.
    Yatookutoo,                         // 야투쿠투.
    Timeto,                             // 티메토.
    Tamchiya,                           // 탐치야.
    Chatamakoo,                         // 차타마쿠.
    Tikooranpoo,                        // 티쿠란뿌.
    Pamiyata,                           // 파미야타.
    Matapa,                             // 마타파.
    Matapia,                            // 마타피아.
    Telmiyas,                           // 텔미야스.
    Zoolturima,                         // 주루릇.
    Patarauta,                          // 파타라우타.
    Tikoolta,                           // 티쿠올타.
    Kuchamu,                            // 쿠차무.
    Mapiyan,                            // 마피얀.
    Yakoonta,                           // 야쿤타.

    /// <summary>
    /// The temple follows the last name, so a name inserted above it shifts the temple's value and
    /// Max.
    /// </summary>
    The_Temple_of_Rahan,                // 라한의 신전.

    /// <summary>
    /// Max counts None through the temple, so it is 35 and is not an origin itself.
    /// </summary>
    Max,
}
