/*
 * Facebook login record; it starts with FaceBookID -1, FaceBookState 0 (disconnected) and an empty
 * friend-id list.
 */
using System.Collections.Generic;

//
// 페이스북
//
public class VoUdFaceBook 
{
    public double FaceBookID;
	public string FaceBookName;
	public int FaceBookState;		//< 페이스북 로그인상태. (1: connect, 0: disconnect)
    public List<double> ListFriendID;
    public int FaceBookCount;
    public int FaceBookTodayCount;
	
	public VoUdFaceBook() 
	{
        FaceBookID = -1;
        FaceBookState = 0;
        ListFriendID = new List<double>();
	}
}
