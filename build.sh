#!/usr/bin/env bash
# One command: installs what the build needs, builds VeldeVo.sln and runs every test assembly
# under Mono. Ends with one line "N passed, N failed"; exits non-zero on any failure.
set -u
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-devel)
command -v xvfb-run >/dev/null || need+=(xvfb)
[ -e /usr/lib/libgdiplus.so ] || [ -e /usr/lib/libgdiplus.so.0 ] || ls /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
ls /usr/lib/*/libsqlite3.so.0 >/dev/null 2>&1 || need+=(libsqlite3-0)
command -v cc >/dev/null || need+=(gcc libc6-dev)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null || { echo "apt-get install failed"; exit 1; }
fi
export MONO_IOMAP=all
dotnet build VeldeVo.sln -nologo -v:q -clp:ErrorsOnly || { echo "0 passed, 1 failed (build)"; exit 1; }
# Native stand-ins stubs/<name>/<name>.c, put beside every copy of the assembly whose .dll.config maps them.
for pair in PMUpdate:VeldeVo.ZL.Service SensorsUpload:VeldeVo.ZL.Service Easy.PDF:VeldeVo.ZL.Bussiness PMZLCAD:VeldeVo.ZL.Bussiness; do
  lib=${pair%%:*}; asm=${pair#*:}
  mkdir -p "stubs/$lib/bin"
  cc -shared -fPIC -o "stubs/$lib/bin/lib$lib.so" "stubs/$lib/$lib.c" || { echo "0 passed, 1 failed (cc $lib)"; exit 1; }
  find . -path '*/bin/*' -name "$asm.dll" -printf '%h\n' | while IFS= read -r d; do cp "stubs/$lib/bin/lib$lib.so" "$d/"; done
done
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mkdir -p test-results
passed=0; failed=0
for proj in $(grep -o '"tests[\\/][^"]*\.csproj"' VeldeVo.sln | tr -d '"' | tr '\\' /); do
  name=$(basename "$proj" .csproj)
  dll="$(dirname "$proj")/bin/Debug/$name.dll"
  (cd "$(dirname "$dll")" && timeout 900 xvfb-run -a mono "$runner" "$(basename "$dll")" -noshadow -parallel none -xml "../../../../test-results/$name.xml")
  rc=$?
  xml="test-results/$name.xml"
  if [ -f "$xml" ]; then
    p=$(grep -o '<assembly [^>]*' "$xml" | grep -o ' passed="[0-9]*"' | grep -o '[0-9]*')
    f=$(grep -o '<assembly [^>]*' "$xml" | grep -o ' failed="[0-9]*"' | grep -o '[0-9]*')
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
    [ "$rc" -ne 0 ] && [ "${f:-0}" -eq 0 ] && failed=$((failed + 1))
  else
    echo "$name: no result ($rc)"; failed=$((failed + 1))
  fi
  rm -f "$xml"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
