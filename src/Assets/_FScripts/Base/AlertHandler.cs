/*
 * Declares the one callback an alert object implements to receive its parameter string.
 */
using System;

//弹窗接口，AlertManager创建弹窗后调用
public interface AlertHandler
{
    void F_ShowAlert(string Parameter);
}
