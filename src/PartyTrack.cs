/// <summary>
/// Static event-tracking interface whose methods all have empty bodies, so every call returns
/// without effect; the three string fields hold only key names such as "uuid".
/// </summary>
public class Partytrack
{
    static public string UUID      = "uuid";    //< UUID ( cookie )
    static public string UDID      = "udid";    //< UDID
    static public string ClientID  = "client_id"; //< 게임 사용자 ID or 게스트 ID
    
    static public void start( int app_id, string app_key ) { }
    static public void openDebugInfo() { }
    static public void setConfigure( string name, string svalue ) { }
    static public void setCustomEventParameter( string name, string svalue ) { }   //< 이벤트 파라미터 설정
    static public void sendEvent( int event_id ) { }
    static public void sendEvent( string event_name ) { }
    static public void sendPayment( string item_name, int item_num, string item_price_currency, double item_price ) { }
    static public void disableAdvertisementOptimize() { }
}
