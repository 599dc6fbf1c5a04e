/*
 * Names seven feed sources, numbered from zero in declaration order.
 */
namespace NasaAppLibrary.Enumerations
{
    public enum FeedSource
    {
        APOD, //0
        IOTD, //1
        JPL,  //2
        EO,   //3
        NH,   //4
        OTS,   //5        
        DailyNASA, //6
    }
}
