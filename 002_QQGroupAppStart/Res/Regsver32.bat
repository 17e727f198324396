@echo off
rem 注册程序目录下的控件
for %%i in ("%~dp0..\*.ocx") do regsvr32 /s "%%i"
