public delegate void DelegatePopUpChose();
