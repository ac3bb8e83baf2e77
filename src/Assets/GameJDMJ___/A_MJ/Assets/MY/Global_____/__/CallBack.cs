public delegate void CallBack();
