/// <summary>
/// Integer-backed enums for camera capture size, a yes/no flag where Yes is 0, and in-app purchase
/// kinds.
/// </summary>
public enum AN_CameraCaptureType {
    	Thumbnail = 0,
    	FullSizePhoto = 1    	
	
}
public enum AN_Bool {
      Yes = 0,
      No = 1   	
	
}
public enum AN_InAppType {
      Consumable = 0,
      NonConsumable = 1,
      Subscription = 2	
}
