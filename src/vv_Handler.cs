// 콜백 델리게이트
public delegate void vv_Handler();

// 퍼즐 팝업 결과 콜백 (인덱스)
public delegate void vv_Parameter_Handler(int _index);
