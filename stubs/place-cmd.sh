#!/bin/sh
# Places the cmd.exe stand-in in folder $1 so that Mono's Process.Start finds it under the path
# C:\Windows\System32\cmd.exe when $1 is the current and working folder: Mono needs a file named
# literally 'C:\Windows\System32\cmd.exe' there, and runs 'C:/Windows/System32/cmd.exe'.
stubs=$(cd "$(dirname "$0")" && pwd)
cd "$1" && mkdir -p C:/Windows/System32 && cp "$stubs/cmd.exe" C:/Windows/System32/cmd.exe &&
    : > 'C:\Windows\System32\cmd.exe' && chmod +x C:/Windows/System32/cmd.exe 'C:\Windows\System32\cmd.exe'
